/*
 * Loads the scene named by level through Application.LoadLevel.
 */
using UnityEngine;

public class DLoadScene : MonoBehaviour
{
	public void LoadScene (string level)
	{
		Application.LoadLevel(level);
	}
}
