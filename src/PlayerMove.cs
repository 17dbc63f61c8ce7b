/*
 * Drives the player along straight runs while the mouse is held, steering a NavMeshAgent by
 * writing its nextPosition. SetDestination sets a per-step velocity and a facing for one of four
 * directions; FixedUpdate moves an unsmoothed target by that velocity and lerps the agent toward
 * it. Triggers redirect the player: turn points snap one axis and pick a new direction once, road
 * ends turn the camera, obstacles report a loss and the finish reports a win. The game-state
 * events then freeze movement and set the end animations.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerMove : MonoBehaviour
{
    /// <summary>
    /// PusherMove sets this true while the mouse button is held.
    /// </summary>
    public bool canPlayerMove;
    public Vector3 whereToGo;
    public Vector3 targetPosForLerp;
    public Vector3 finalTargetPos;
    /// <summary>
    /// Copied into whereToGo by SetDestination; Start sets it to 0.22, which overrides any
    /// inspector value.
    /// </summary>
    public float speed;
    public UnityEngine.AI.NavMeshAgent navMeshAgent;
    public FakePlayerMovement fakePlayer;
    public GameObject playerMesh;
    public GameObject carPusher;
    public Animator playerAnim;
    public float playerSpeed;
    public Quaternion playerTargetRotation;
    public bool isGameEnded;

    private void OnEnable()
    {

        GameStateMng.OnWin += GameStateMng_OnWin;
        GameStateMng.OnLoose += GameStateMng_OnLoose;
    }

    private void GameStateMng_OnLoose()
    {
        // On a loss, the car pusher object is switched on and isGameEnded stops movement and
        // turning.
        playerAnim.SetBool("Death_b", true);
        carPusher.SetActive(true);
        isGameEnded = true;
    }

    private void GameStateMng_OnWin()
    {
        isGameEnded = true;
        playerAnim.SetFloat("Speed_f", 0f);

        playerAnim.SetInteger("Animation_int", 2);
    }

    private void OnDisable()
    {
        GameStateMng.OnWin -= GameStateMng_OnWin;
        GameStateMng.OnLoose -= GameStateMng_OnLoose;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Must be set before SetDestination(1) copies it into whereToGo; a later change takes
        // effect only at the next turn.
        speed = 0.22f;
        targetPosForLerp = transform.position;
        finalTargetPos = transform.position;
        // The run starts heading along +x, with the mesh already facing it.
        SetDestination(1);
        playerMesh.transform.rotation = playerTargetRotation;
    }

    void FixedUpdate()
    {
        if (!isGameEnded)
        {
            // Turns the mesh by 10% of the remaining angle each step toward the heading set by
            // SetDestination.
            playerMesh.transform.rotation = Quaternion.Lerp(playerMesh.transform.rotation, playerTargetRotation, 0.1f);
        }
        if (canPlayerMove && !isGameEnded)
        {
            // The target moves ahead by whereToGo on each step while finalTargetPos closes 10% of
            // its gap. At speed 0.22 the gap g settles where g = 0.9 × (g + 0.22), about 1.98
            // units behind.
            targetPosForLerp = targetPosForLerp + whereToGo;
            finalTargetPos = Vector3.Lerp(finalTargetPos, targetPosForLerp, 0.1f);
            // The agent is placed on the smoothed point each step instead of being given a
            // destination.
            navMeshAgent.nextPosition = finalTargetPos;
            playerSpeed = 1;
        }
        else
        {
            // The animation speed drops to 0 when the button is released or the game has ended.
            playerSpeed = 0;
        }
        playerAnim.SetFloat("Speed_f", playerSpeed);
    }

    private void OnTriggerEnter(Collider other)
    {

        if (other.tag == "endoftheroad")
        {
            
             // The camera index comes from the trigger's CameraTurnManager.
             fakePlayer.SetCameraRotation(other.GetComponent<CameraTurnManager>().whereToGo);
          
        }
        else if (other.tag == "pointtoturn")
        {

            // The flag lives on the trigger, so each turn point acts only once per scene load,
            // even if the player enters it again.
            if (!other.GetComponent<PlayerDestinationManager>().isDestinationSet)
            {
                other.GetComponent<PlayerDestinationManager>().isDestinationSet = true;

                if (other.GetComponent<PlayerDestinationManager>().isPlayerFixedInX)
                {
                    // Only the target is snapped, so the lerp carries the player onto the fixed
                    // line over several steps while the other axis keeps its value.
                    targetPosForLerp = new Vector3(other.GetComponent<PlayerDestinationManager>().wherePlayerFixed, transform.position.y, transform.position.z);
                }
                else
                {
                    targetPosForLerp = new Vector3(transform.position.x, transform.position.y, other.GetComponent<PlayerDestinationManager>().wherePlayerFixed);
                }
                
                SetDestination(other.GetComponent<PlayerDestinationManager>().whereToMove);

            }
        }
        else if (other.tag =="obstacle")
        {
            // Whichever of loss or win is reported first stands; GameStateMng ignores later calls.
            GameStateMng.instance.LooseTheGame();
            Debug.Log("lost");
        }
        else if (other.tag == "finish") {
            GameStateMng.instance.WonTheGame();
            Debug.Log("Game ended");
        }

    }


    /// <summary>
    /// Direction 0 is +z, 1 is +x, 2 is -x and 3 is -z, each with a matching yaw; any other value
    /// keeps the current heading.
    /// </summary>
    public void SetDestination(int where)
    {
        switch (where)
        {
            case 0:
                    whereToGo = new Vector3(0, 0, speed);
                playerTargetRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                break;
            case 1:
                whereToGo = new Vector3(speed, 0, 0);
                playerTargetRotation = Quaternion.Euler(new Vector3(0, 90, 0));
                break;
            case 2:
                whereToGo = new Vector3(-speed, 0, 0);
                playerTargetRotation = Quaternion.Euler(new Vector3(0, -90, 0));
                break;
            case 3:
                //backwards
                whereToGo = new Vector3(0, 0, -speed);
                playerTargetRotation = Quaternion.Euler(new Vector3(0, 180, 0));
                break;
            default:
                return;
        }

    }

   
}
