/*
 * Records key presses as timestamped events and replays them in a loop. SequenceStart and
 * PlayStart are button toggles between idle and recording or playing, and each hides the other
 * button while it is active. AddEvent accepts events only while recording. During playback, Update
 * scans the whole tune every frame and fires each event whose time has passed and that has not
 * fired yet. A finish event restarts the loop.
 */
using UnityEngine;
using System.Collections;


public class Sequencer : MonoBehaviour {
	public GameObject recordButton;
	public GameObject playButton;
	Manager pManager;
	/// <summary>
	/// Times are DateTime ticks of 100 ns, so one second is 10,000,000 ticks.
	/// </summary>
	long startTime;
	long playTime;
	/// <summary>
	/// Offset of the latest play event fired in this loop; events at or before it are skipped.
	/// </summary>
	long lastItemPlayed;
	ArrayList tune = new ArrayList();
	
	
	sequencerState state;
	
	public enum sequencerState{
		idle,
		recording,
		playing
	};
	
	public enum sequenceType{
		play,
		stop,
		finish
	};
	
	/// <summary>
	/// One recorded action. time is ticks since recording began.
	/// </summary>
	public class EventStore{
		public long		 time;
		public GameObject key;	
		public sequenceType	   sequenceEvent;
	};
	
	
	public void SequenceStart(){
		if(state == sequencerState.idle){
			Debug.Log("Start record");
			// A new list discards the previous recording.
			tune = new ArrayList();
			startTime = System.DateTime.Now.Ticks;
			playButton.SetActive(false);
			Debug.Log("Start Time :" +startTime);
			state = sequencerState.recording;
			recordButton.GetComponentInChildren<UISprite>().spriteName = "record_button_lit";
			
		} else if (state== sequencerState.recording){
			GameObject end = new GameObject("end");
			// This must run before state changes, because AddEvent drops anything outside
			// recording. AddEvent itself sets state to idle on a finish.
			AddEvent(end,System.DateTime.Now.Ticks,sequenceType.finish);
			Debug.Log("Stop record");
			state = sequencerState.idle;
			playButton.SetActive(true);
			recordButton.GetComponentInChildren<UISprite>().spriteName = "record_button";
		}
	}
	
	public void PlayStart(){
		if(state == sequencerState.idle){
			Debug.Log("Start playing");
			recordButton.SetActive(false);
			playTime = System.DateTime.Now.Ticks;
			Debug.Log("Start Time :" +playTime);
			state = sequencerState.playing;
			// Clearing this makes every event eligible to fire again.
			lastItemPlayed = 0;
			playButton.GetComponentInChildren<UISprite>().spriteName = "play_button_lit";
			
		} else if (state == sequencerState.playing){
			Debug.Log("Stop play");
			state = sequencerState.idle;
			 recordButton.SetActive(true);
			playButton.GetComponentInChildren<UISprite>().spriteName = "play_button";
		}
	}
	
	void Start () {
		pManager = GameObject.Find("Manager").GetComponent("Manager") as Manager;
		state = sequencerState.idle;
	}
	
	// Update is called once per frame
	void Update () {
	
		if (state == sequencerState.playing){
			foreach (EventStore thisEvent in tune){
				// Recomputed for each event, so events passed during the scan still fire this
				// frame.
				long timeSoFar = System.DateTime.Now.Ticks - playTime;
				// Example: a play recorded at 5,000,000 fires once timeSoFar reaches that value.
				// It then sets lastItemPlayed to 5,000,000, so later frames skip it.
				if (thisEvent.time <=timeSoFar && thisEvent.time > lastItemPlayed){
					
					if(thisEvent.sequenceEvent == sequenceType.finish){
						Debug.Log ("Playback: " +thisEvent.time+ " "+thisEvent.key.name +" "+thisEvent.sequenceEvent);
						// Resetting both values loops the tune from its start. The break ends this
						// frame's scan.
						lastItemPlayed = 0;
						playTime = System.DateTime.Now.Ticks;
						break;
					} else if (thisEvent.sequenceEvent == sequenceType.stop){
						// A stop comes just before its play, often at the same tick, so it leaves
						// lastItemPlayed for that play.
						Debug.Log ("Playback: " +thisEvent.time+ " "+thisEvent.key.name +" "+thisEvent.sequenceEvent);
						thisEvent.key.GetComponent<AudioSource>().Stop();
					} else {
						Debug.Log ("Playback: " +thisEvent.time+ " "+thisEvent.key.name +" "+thisEvent.sequenceEvent);
						lastItemPlayed = thisEvent.time;
						thisEvent.key.GetComponent<AudioSource>().Play();
						thisEvent.key.GetComponentInChildren<TweenPosition>().Play(true);
					}
				}

			}
		}
	}
	
	public void  AddEvent(GameObject key, long tick, sequenceType sequenceEvent){
	
		if (state != sequencerState.recording) return;
		
		if (sequenceEvent == sequenceType.finish) state = sequencerState.idle;
		Debug.Log("Add Event");
		EventStore newItem = new EventStore();
		newItem.time = tick - startTime;
		newItem.key = key;
		newItem.sequenceEvent = sequenceEvent;
		tune.Add(newItem);
		Debug.Log (newItem.time +": "+newItem.key.name+" "+newItem.sequenceEvent);
	}
}
