// Stand-in for the social network SDK's call result: the response body, or an error.
namespace Melvadex
{
	public class SocialResult
	{
		public string Text { get; set; }

		public string Error { get; set; }
	}
}
