/*
 * Turns touches into key presses. Each frame it raycasts every new or moving touch from the
 * camera. A touch that begins on a key restarts the key's sound and records a stop and then a play
 * in the sequencer. A touch that slides onto a key plays it only when the key is silent, and
 * records just the play.
 */
using UnityEngine;

public class touchManager: MonoBehaviour {
	public Camera thisCamera;
	public Sequencer theSequencer;
	/// <summary>
	/// -1 sets every bit, so the raycast hits all layers.
	/// </summary>
	public LayerMask eventReceiverMask = -1;
	// Use this for initialization
	void Start () {
	}
	
	void PlayKey(GameObject go) {
	
	 // These buttons can also be hit by the raycast, but they are not keys.
	 if( go.name == "PlayButton" || go.name =="RecordButton" || go.name == "RemoveAds") return;
	 
	    //play the keyboard note
		if (!go.GetComponent<AudioSource>().isPlaying){

			go.GetComponent<AudioSource>().Stop();
			go.GetComponent<AudioSource>().Play();
			go.GetComponentInChildren<TweenPosition>().Play(true);
			theSequencer.AddEvent(go,System.DateTime.Now.Ticks,Sequencer.sequenceType.play);
			
		}
	}
	
	void PlayKeyAndStop(GameObject go) {
	    if( go.name == "PlayButton" || go.name =="RecordButton" || go.name == "RemoveAds") return;
		//stop any sound already playing. Needed for recording & playback concurrency
		go.GetComponent<AudioSource>().Stop();
		// The stop is recorded first, with its own tick, so playback stops the key before
		// replaying it.
		theSequencer.AddEvent(go,System.DateTime.Now.Ticks,Sequencer.sequenceType.stop);
		
	    //play the keyboard note
		go.GetComponent<AudioSource>().Play();
		theSequencer.AddEvent(go,System.DateTime.Now.Ticks,Sequencer.sequenceType.play);
		
		go.GetComponentInChildren<TweenPosition>().Play(true);
			
	}
	
	// Update is called once per frame
	void Update () {

		Ray ray;
		RaycastHit raycastHit;
		foreach( Touch t in Input.touches )
		{
			if( t.phase == TouchPhase.Began)
			{
				// Only x and y matter here; z 0 starts the ray at the camera's near plane.
				ray = thisCamera.ScreenPointToRay(new Vector3(t.position.x,t.position.y,0));
				
				if( Physics.Raycast( ray, out raycastHit, Mathf.Infinity, eventReceiverMask ) )
				{
					PlayKeyAndStop(raycastHit.collider.gameObject);
				}
			}
			else if(t.phase == TouchPhase.Moved){
			
				ray = thisCamera.ScreenPointToRay(new Vector3(t.position.x,t.position.y,0));
				
				if( Physics.Raycast( ray, out raycastHit, Mathf.Infinity, eventReceiverMask ) )
				{
					PlayKey(raycastHit.collider.gameObject);
				}
			}
		}

	}
}
