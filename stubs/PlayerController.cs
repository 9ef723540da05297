// Stand-in for the player controller package that LadderRFPS is written for: the fields it uses.
using UnityEngine;

public class CameraControl : MonoBehaviour
{
	public GameObject playerObj;
}

public class InputControl : MonoBehaviour
{
	public bool crouchHold;
}

public class FPSRigidBodyWalker : MonoBehaviour
{
	public bool climbing;
	public bool noClimbingSfx;
	public float inputY;
	public bool crouchState;
	public float landStartTime;
	public bool jumpBtn;
}
