/*
 * Drives a networked player. At start, the local player's instance places and shrinks its floating
 * name tag, enables its camera, sets the static localPlayer flag and asks the server to store a
 * random name, which the SyncVar hook writes into the name label. Each frame, only the local
 * player reads input to move the CharacterController, apply jump and gravity, and feed the
 * animator.
 */
using UnityEngine;
using Mirror;
public class move : NetworkBehaviour
{
    public CharacterController PlayerCha;
    public float moveSpeed;
    public float jumpspeed;
    private float horizontalMove;
    private float verticalMove;

    private Vector3 dir;
    public float gravity;
    private Vector3 velocity;

    public Transform groundCheck;
    public float checkRadius;
    public LayerMask groundLayer;

    public bool isGround;

    public Animator playerAnimator;

    /// <summary>
    /// Being static, it is shared by every instance in the process, so once any local player sets
    /// it, CameraCtrl's check passes for all of them.
    /// </summary>
    public static bool localPlayer = false;
    public GameObject _floatingInfo;
    public TextMesh _playerName;

     

    /// <summary>
    /// The value is assigned on the server through CmdSetPlayer, and the hook updates the label
    /// when the new value arrives.
    /// </summary>
    [SyncVar(hook = nameof(OnPlayerNameChanged))]
    string _plyname;

    void OnPlayerNameChanged(string oldName, string newName)
    {
        _playerName.text = newName;
    }


    [Command]
    void CmdSetPlayer(string namevalue)
    {
        _plyname = namevalue;
    }


    public void SetupLocalPlayer()
    {
        if (isLocalPlayer)
        {
            // position the bar above the player and make it slightly smaller that the player model
            _floatingInfo.transform.localPosition = new Vector3(0, -0.3f, 0.6f);
            _floatingInfo.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

            // local player randomly named player###
            string name = "Player" + Random.Range(1, 999);
            localPlayer = true;
            transform.Find("Camera").gameObject.SetActive(true);

            // used to sync above our player model via SyncVar
            CmdSetPlayer(name);
        }
    }





    void Start()
    {
        SetupLocalPlayer();
        PlayerCha = GetComponent<CharacterController>();
    }


    void Update()
    {
        
        if (isLocalPlayer)
        {
            PlayerMove();
        }
        
    }

    void PlayerMove ()
    {
        isGround = Physics.CheckSphere(groundCheck.position, checkRadius, groundLayer);
        if (isGround && velocity.y < 0)
        {
            // A small negative value instead of zero keeps the controller pressed onto the ground,
            // so the sphere check stays true on the next frame.
            velocity.y = -2f;
        }
        horizontalMove = Input.GetAxis("Horizontal") * moveSpeed;
        verticalMove = Input.GetAxis("Vertical") * moveSpeed;
        dir = transform.forward * verticalMove + transform.right * horizontalMove;

        PlayerCha.Move(dir * Time.deltaTime);

        if (isGround && Input.GetButtonDown("Jump"))
        {
            velocity.y = jumpspeed;
        }
        velocity.y -= gravity * Time.deltaTime;
        PlayerCha.Move(velocity * Time.deltaTime);

        //Animator
        float inputX = Input.GetAxis("Horizontal");
        float inputY = Input.GetAxis("Vertical");
        playerAnimator.SetFloat("InputX", inputX);
        playerAnimator.SetFloat("InputY", inputY);

        if (Input.GetMouseButtonDown(0))
        {
            playerAnimator.SetBool("shot", true);
        }
        else
        {
            playerAnimator.SetBool("shot", false);
        }
    }
}
