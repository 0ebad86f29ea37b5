/// <summary>
/// Social services are numbered from one, so a default zero matches no member.
/// </summary>
public enum SocialTypes
{
	Twitter = 1,
	Facebook = 2,
	SinaWeibo = 3,
	TencentWeibo = 4
}
