// Stand-in for the social network SDK's request methods.
namespace Melvadex
{
	public enum HttpMethod
	{
		GET,
		POST,
		DELETE
	}
}
