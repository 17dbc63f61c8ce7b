/*
 * Turns mouse drags into movement of a pusher that travels with the player, and also starts and
 * stops the player. Update begins a drag on press by recording the viewport point and the player's
 * position, and ends the drag on release. While dragging, and until the game ends, FixedUpdate
 * calls MoveWithScreenPoint. Each step moves the agent by the drag delta, turned to the camera's
 * heading, plus how far the player moved since the last step. Both start points are then rebased
 * to the current values.
 */
using UnityEngine;

public class PusherMove : MonoBehaviour
{

    private Vector3 mouseStartPos;
    public bool isMouseActive;
    public Rigidbody rb;
    public PlayerMove playerMove;
    public Vector3 playerMoveStartPos;
    public Vector3 playerTargetPos;
    public Vector3 startRayPos;
    public LayerMask mask;
    public UnityEngine.AI.NavMeshAgent navMeshAgent;
    public GameObject[] particle;
    public bool isGameEnded;
    public Camera mainCam;
    public GameObject camForEulers;

    private void OnEnable()
    {

        GameStateMng.OnWin += GameStateMng_OnGameEnded;
        GameStateMng.OnLoose += GameStateMng_OnLoose;
    }

    private void GameStateMng_OnLoose()
    {

        isGameEnded = true;
    }

    private void GameStateMng_OnGameEnded()
    {
        isGameEnded = true;
    }

    private void OnDisable()
    {

        GameStateMng.OnLoose -= GameStateMng_OnLoose;
        GameStateMng.OnWin -= GameStateMng_OnGameEnded;
    }

    void Start()
    {
        playerTargetPos = transform.position;
        rb = GetComponent<Rigidbody>();

    }

    // Update is called once per frame
    public void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Viewport coordinates run from 0 to 1 across the screen, so the size of a drag does
            // not depend on resolution.
            mouseStartPos = mainCam.ScreenToViewportPoint(Input.mousePosition);
            playerMoveStartPos = playerMove.transform.position ;
            isMouseActive = true;
            // Holding the button is what lets the player run, and releasing it stops the player.
            playerMove.canPlayerMove = true;
        }
        if (Input.GetMouseButtonUp(0))
        {
            isMouseActive = false;
            playerMove.canPlayerMove = false;
        }

    }
    public void FixedUpdate()
    {

        if (isMouseActive && !isGameEnded)
        {
            MoveWithScreenPoint();
            
        }
    }


    public void MoveWithScreenPoint() {
        Vector3 mouseCurrentPos = mainCam.ScreenToViewportPoint(Input.mousePosition);
        Vector3 playerCurrentPos = playerMove.transform.position;
        Vector3 distance = (-mouseStartPos + mouseCurrentPos);
        Vector3 whereToGo = camForEulers.transform.rotation * Vector3.forward;
        // Maps screen x/y to world x/z for the camera's facing: facing +z (z 1, x 0) gives (dx, 0,
        // dy), facing +x (z 0, x 1) gives (dy, 0, -dx), and yaws in between blend the two.
        distance = new Vector3(distance.x, 0, distance.y) * whereToGo.z + new Vector3(distance.y, 0, -distance.x) * whereToGo.x;
        // With a factor of 32, a drag across a quarter of the screen width (0.25) moves the pusher
        // 8 units.
        navMeshAgent.nextPosition = transform.position + (distance*32 + playerCurrentPos - playerMoveStartPos);
        // Rebasing means each step applies only the change since the last step, instead of the
        // whole drag again.
        mouseStartPos = mouseCurrentPos;
        playerMoveStartPos = playerMove.transform.position;
    }
}
