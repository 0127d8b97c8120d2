/*
 * Cleans a typed player name as it changes and enables the confirm button only for a suitable
 * length. Both save paths store the name under the PlayerUserName preference: one then starts a
 * PlayFab login, the other updates the PlayFab display name and reloads the scene after half a
 * second.
 */
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EditNameWindow : MonoBehaviour 
{
	[SerializeField]
	private InputField nameInputField = default(InputField);
	[SerializeField]
	private CustomButton confirmButton = default(CustomButton);

	[SerializeField]
	public string firstName = string.Empty;
	
	public void NameWasChanged()
	{
		string newText = nameInputField.text;
		// Collapses each run of whitespace into one space, so "a   b" becomes "a b".
		newText = Regex.Replace(newText, @"\s+", " ");

		StringBuilder newStr = new StringBuilder(string.Empty);
		for(int i = 0; i< newText.Length; i++)
		{
			// Applied to one character at a time, the pattern matches only a character that is not
			// a letter, digit, whitespace, underscore or hyphen, so "a!b" comes out as "ab".
			string ch = Regex.Replace( newText[i].ToString(), @"^(?!.*[A-Za-z\d\s_-]).+$", string.Empty);
			newStr.Append(ch);
		}

		newText = newStr.ToString();

		nameInputField.text = newText;
		// Enabled only for 3 to 19 characters, counted after cleaning.
		confirmButton.SetEnabled (newText.Length > 2 && newText.Length < 20);
	}

	public  void ConfirnNamePressed()
	{
		PlayerPrefs.SetInt ("LinkedAccount", 1);
		firstName = nameInputField.text;

		Debug.Log ("the first name is " + firstName);

		string androidDeviceID = "Android";

		PlayerPrefs.SetString ("PlayerUserName", firstName);
		PlayFabManager.instance.LogIn (androidDeviceID, true);

	}

	public  void ChangeNamePressed()
	{
		firstName = nameInputField.text;
		PlayerPrefs.SetString ("PlayerUserName", firstName);
		PlayFabManager.instance.UpdateDisplayName (firstName);
		StartCoroutine (ReloadLevel());
	}

	IEnumerator ReloadLevel()
	{
		yield return new WaitForSeconds (0.5f);
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}
}
