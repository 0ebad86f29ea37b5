//Musics
public enum Musics
{
	/// <summary>
	/// None takes value zero, so a default Musics value means no track.
	/// </summary>
	None,
	bgm_badending,
	bgm_basement,
	bgm_class,
	bgm_corridor,
	bgm_ending,
	bgm_ending2,
	bgm_last_ohno,
	bgm_last_saeko,
	bgm_mariage,
	bgm_opening,
	bgm_title,
	bgm_well,
}
