/// <summary>
/// One player's score.
/// </summary>
public class FacebookScoreNode : JSONNode
{
	public FacebookUserNode user;
	public int score;
}
