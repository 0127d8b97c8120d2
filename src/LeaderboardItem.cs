/*
 * One row of the leaderboard view. SetValues shows a PlayFab entry, SetFakeValues shows the local
 * user at rank 1 with 0, and Reset hides the row by deactivating its panel.
 */
using UnityEngine;
using UnityEngine.UI;
using PlayFab.ClientModels;

public class LeaderboardItem : MonoBehaviour {

	public Text index;
	public Text displayedName;
	public Text value;
	public Image panel;

    public void SetValues(PlayerLeaderboardEntry entry)
    {
        // PlayFab positions start at 0, so Position 0 shows rank 1.
        index.text = (entry.Position + 1).ToString();
        displayedName.text = entry.DisplayName;
        value.text = entry.StatValue.ToString();
        panel.gameObject.SetActive(true);
    }

	public void SetFakeValues()
	{
		index.text = "1";
		displayedName.text = UserInfo.UserName;
		value.text = "0";
		panel.gameObject.SetActive(true);
	}

	public void Reset()
	{
		panel.gameObject.SetActive(false);
	}
}
