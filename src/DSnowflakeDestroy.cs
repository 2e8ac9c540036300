/*
 * Destroys its own object half a second after it starts, using a coroutine.
 */
using UnityEngine;
using System.Collections;

public class DSnowflakeDestroy : MonoBehaviour
{
	void Start () {
		StartCoroutine("Destroy");
	}

	void Update () {
	
	}

	IEnumerator Destroy()
	{
		yield return new WaitForSeconds(0.5f);
		Destroy(gameObject);
	}
}
