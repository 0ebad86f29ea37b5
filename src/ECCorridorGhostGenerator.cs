/*
 * Scatters ghosts in a box during Awake. It builds a weighted pick list from each entry's Rate and
 * pads it to 100 with misses. It then draws a try count, and for each try picks a random local
 * position, skips it if it lies within MinSpace of any existing child, and otherwise loads the
 * picked prefab as a child at that position.
 */
using UnityEngine;
using System.Collections.Generic;

public class ECCorridorGhostGenerator : MonoBehaviour {
	
	public Vector3 Left;
	public Vector3 Right;
	
	public Vector3 Forward;
	public Vector3 Back;
	
	public float Height;
	public float MinSpace = 600f;

	public ECCorridorGhostData[] ECCorridorGhostDatas;
	public int MinCount;
	public int MaxCount;

	private void Awake()
	{
		// ガチャ作る。
		List<int> gacha = new List<int>();

		// Each index appears Rate times. Rates 30 and 20 give 30 zeros, 20 ones and 50 padded
		// misses, for chances of 30%, 20% and 50%. If the rates sum past 100, nothing is padded.
		for(int i = 0; i < ECCorridorGhostDatas.Length; i++)
		{
			ECCorridorGhostData d = ECCorridorGhostDatas[i];
			for(int j = 0; j < d.Rate; j++)
			{
				gacha.Add(i);
			}
		}

		// 足りない分、ハズレで補う。
		for(int i = gacha.Count; i < 100 ; i++)
		{
			gacha.Add(-1);
		}

		// 数決める
		int maxCount = Random.Range(MinCount, MaxCount + 1);

		// MaxCount + 1 makes MaxCount reachable under integer Range. A try can be rejected or
		// miss, so fewer ghosts may appear.
		for(int i = 0; i < maxCount; i++)
		{
			// Height is centered on zero, while x and z run between the Left/Right and
			// Back/Forward values.
			Vector3 position = new Vector3(
				Random.Range(Left.x, Right.x),
				Random.Range(Height / -2f, Height / 2f),
				Random.Range(Back.z, Forward.z));

			bool isOk = true;
			// 距離がMinSpace未満か判定
			foreach(Transform  item in this.transform)
			{
				// Children include ghosts placed by earlier tries, so later ones are kept apart
				// from them. A rejected position is dropped, not retried.
				if(Vector3.Distance(item.localPosition, position) < MinSpace)
				{
					isOk = false;
					break;
				}
			}

			if(isOk)
			{
				// 排出する。
				int pickNum = gacha[Random.Range(0, gacha.Count)];
				
				// ハズレ。
				if(pickNum == -1)
				{
					continue;
				}
				ECCorridorGhostData data = ECCorridorGhostDatas[pickNum];
				HorrorProduction ghost = GameManager.Load<HorrorProduction>(data.Prefab);
				ghost.transform.SetParent(this.transform);
				ghost.transform.localPosition = position;
			}
		}
	}
}

/// <summary>
/// Rate is how many slots the entry takes in the 100-slot pick list. Prefab is the name passed to
/// GameManager.Load.
/// </summary>
[System.Serializable]
public class ECCorridorGhostData 
{
	/// <summary>
	/// 出現率。
	/// </summary>
	[Range(0,100)]
	public int Rate;
	
	/// <summary>
	/// プレハブ名。
	/// </summary>
	public string Prefab;
}
