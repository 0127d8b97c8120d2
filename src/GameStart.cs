/*
 * On Awake, loads the Resources prefab named by the levelSend preference, destroys any existing
 * Level instance, then instantiates and activates the prefab.
 */
using UnityEngine;

public class GameStart : MonoBehaviour
{
	private string levelSender;
	private GameObject m_preloadLevel;

	void Awake()
	{
		levelSender = PlayerPrefs.GetString ("levelSend");
		preloadlevel();
	}

	void preloadlevel()
	{
		m_preloadLevel = Resources.Load (levelSender) as GameObject;
		LoadFirstLevel();
	}

	void LoadFirstLevel()
	{
		if (Level.Instance != null)
		{
			Destroy(Level.Instance.gameObject);
		}

		var newLevelInstance = Instantiate(m_preloadLevel);
		newLevelInstance.SetActive(true);
	}
}
