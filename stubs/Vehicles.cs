// Stand-in for the vehicle scripts that the game enables by name: the host's "drive" command does their part.
using UnityEngine;

public class CarController : MonoBehaviour { }

public class CarAudio : MonoBehaviour { }

public class CarUserControl : MonoBehaviour { }
