// Stand-in for the social network SDK's callback type.
namespace Melvadex
{
	public delegate void SocialDelegate(SocialResult result);
}
