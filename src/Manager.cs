using UnityEngine;

/// <summary>
/// Sits on the "Manager" object of the Piano scene, where Sequencer finds it.
/// </summary>
public class Manager : MonoBehaviour
{
}
