using System.Collections.Generic;

/// <summary>
/// The scores of the players of the game.
/// </summary>
public class FacebookScoresNode : JSONNode
{
	public List<FacebookScoreNode> data;
}
