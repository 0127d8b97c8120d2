/*
 * Ends the round when the ball enters this hole trigger: it stops the ball and calls GameOver on
 * the controller for single player, Hole In One or Three Stars.
 */
using UnityEngine;

public class TriggerControl : MonoBehaviour {
	private bool _isInHole;
	
	void OnTriggerEnter(Collider ball) {
        if (ball.tag != "ball")
        {
            return;
        }
		
		// Stops a second GameOver when the ball re-enters the trigger.
		if (_isInHole) {
			return;
		}

		// The ball is stopped even in multiplayer modes that have no GameOver branch below.
		ball.GetComponent<Rigidbody> ().velocity = new Vector3(0, 0, 0);

		if (MatchInfo.ItIsSingleplayer)
		{
			GUIControl.Instance.GameOver();
			_isInHole = true; 
		}
		else
		{
            if (MatchInfo.LastModeType == MatchInfo.ModeType.HoleInOne)
            {
                HNOUIControlScript.Instance.GameOver();
            }
            else if (MatchInfo.LastModeType == MatchInfo.ModeType.ThreeStars)
            {
                ThreeStarControlScript.Instance.GameOver();
            }
            // Set even when neither mode matches. Nothing here resets it, so later entries are
            // ignored for this object's lifetime.
            _isInHole = true;
		}
	}
}
