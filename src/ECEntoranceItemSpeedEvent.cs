/// <summary>
/// Deactivates this item event on enable unless every mark has been collected.
/// </summary>
public class ECEntoranceItemSpeedEvent : ECItemEvent
{
	protected override void Awake()
	{
		base.Awake();
	}

	private void OnEnable()
	{
		if (PlayerDatas.GetCurrentMarkCount() != PlayerDatas.GetTotalMarkCount())
		{
			base.gameObject.SetActive(false);
		}
	}
}
