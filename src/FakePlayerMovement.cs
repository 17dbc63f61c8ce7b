/*
 * Camera rig that trails a followed object and eases toward one of four yaw headings.
 * SetCameraRotation picks the target rotation and is called by the number keys, by PlayerMove at
 * road-end triggers, and by the win and loss events. FixedUpdate then blends position and rotation
 * toward those targets on every physics step. The win and loss handlers also change turnTime,
 * which only changes the blend factor read from the curve.
 */
using UnityEngine;

public class FakePlayerMovement : MonoBehaviour
{
    public GameObject objectToFollow;
    public Quaternion hedefRotation;
    /// <summary>
    /// Fed to curve.Evaluate on every physics step; the curve's output, not this value, is the lerp
    /// factor toward hedefRotation.
    /// </summary>
    float turnTime=0.025f;
    public AnimationCurve curve;
    public int currentRotation;

    private void OnEnable()
    {
            
        GameStateMng.OnWin += GameStateMng_OnGameEnded;
        GameStateMng.OnLoose += GameStateMng_OnLoose;
    }

    private void GameStateMng_OnLoose()
    {
        // Shifts the view index by two and wraps at four: from 1 (90°) it gives 3 (180°), and from
        // 3 it gives 1.
        SetCameraRotation((currentRotation+2)%4);
        turnTime = 0.007f;
    }

    private void GameStateMng_OnGameEnded()
    {
        SetCameraRotation(3);
        turnTime = 0.01f;
    }

    private void OnDisable()
    {
        GameStateMng.OnWin -= GameStateMng_OnGameEnded;
        GameStateMng.OnLoose -= GameStateMng_OnLoose;
    }

    // Start is called before the first frame update
    void Start()
    {

        hedefRotation = transform.rotation;
    }

    void FixedUpdate()
    {
        // A fixed factor of 0.3 closes 30% of the remaining gap each physics step, so the rig lags
        // behind and converges instead of snapping.
        transform.position =Vector3.Lerp( transform.position, objectToFollow.transform.position,0.3f);
        // turnTime only changes on win or loss, so between events the same curve value is the
        // fraction of the remaining angle closed on each step.
        transform.rotation = Quaternion.Lerp(transform.rotation, hedefRotation, curve.Evaluate(turnTime));
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            SetCameraRotation(0);
        }
       
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            SetCameraRotation(1);
		}
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            SetCameraRotation(2);
        }
        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            SetCameraRotation(3);
        }
    }

   /// <summary>
   /// Index 0, 1, 2 and 3 map to yaw 0, 90, -90 and 180, the same headings
   /// PlayerMove.SetDestination gives the mesh; any other value leaves both fields unchanged.
   /// </summary>
   public void SetCameraRotation(int which) {
        switch (which) {
            case 0:
                hedefRotation = Quaternion.Euler(0f, 00, 0f);
                currentRotation = 0;
                break;
            case 1:
                hedefRotation = Quaternion.Euler(0, 90, 0f);
                currentRotation = 1;
                break;          
            case 2:
                hedefRotation = Quaternion.Euler(0, -90, 0f);
                currentRotation = 2;
                break;
            case 3:
                hedefRotation = Quaternion.Euler(0, 180, 0f);
                currentRotation = 3;
                break;
            default:
                return;
        }
    }
   

}
