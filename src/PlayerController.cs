/*
 * Drives the runner character. It builds the chosen character's graphic as a child, sets that
 * graphic's height offset and the jump strength from the selection, and pushes the body right at a
 * fixed speed while the game is playing. It also reacts to gems, obstacles and ground contact.
 * Jump, Run, Idle and Die switch the child's animation, and only Run turns the smoke on.
 */
using UnityEngine;
using UnityEngine.Events;

public class PlayerController : MonoBehaviour
{
    public static PlayerController instance;
    public float speed;

    float jumpForce;


    private Rigidbody2D myBody;
    private GameObject gfx;
    private Animator anim;
    [HideInInspector]
    public bool didJump;

    private AnimationEvent animEvent;

    public GameObject[] listGfx;

    public float ratY;

    public float rooterY;

    private float runFaster = 1.2f;


    void Awake()
    {
        MakeInstance();
        myBody = GetComponent<Rigidbody2D>();

        Instantiate(listGfx[GM.instance.GetPlayerSelected()],transform);

        // The graphic is read back as child 0, so it is expected to be the player's first child.
        gfx = transform.GetChild(0).gameObject;
        anim = gfx.GetComponent<Animator>();

        animEvent = gfx.GetComponent<AnimationEvent>();
    }
    // Start is called before the first frame update
    void Start()
    {
        // Indices 0 to 2 use the rat offset and jump. Index 3 uses the rooter offset with
        // ROOTER_JUMP, and index 4 uses the rooter offset with ROOTER_JUMP_HIGHT.
        if(GM.instance.GetPlayerSelected() < 3)
        {
            gfx.transform.localPosition = new Vector2(0, ratY);
            jumpForce = Config.RAT_JUMP;
        }
        else
        {
            gfx.transform.localPosition = new Vector2(0, rooterY);
            //case ninja
            if(GM.instance.GetPlayerSelected() == 4){
                jumpForce =Config.ROOTER_JUMP_HIGHT;
            }
            else
            {
                jumpForce = Config.ROOTER_JUMP;
            }
        }
        // This runs once, so the bonus scales the Inspector speed for the whole run.
        speed *= GamePlayController.instance.getSpeedBonus();
    }

    void MakeInstance()
    {
        if(instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }
    // Update is called once per frame
    void Update()
    {
        if(GamePlayController.instance.gameState == Config.GameState.Playing)
        {
            Move();
        }
    }

    void Move()
    {
        // Only the horizontal velocity is set, and the vertical part is kept, so jumps and gravity
        // are not cancelled each frame.
        myBody.velocity = new Vector2(speed,
            myBody.velocity.y);
    }


   

    public void Jump()
    {
        // didJump is set here but never cleared in this class, so another jump needs it reset from
        // outside.
        if (didJump == false)
        {
            anim.Play("Jump");
            animEvent.SetSmokeActive(false);

            didJump = true;

            SoundManager.instance.Jump();

            myBody.velocity = new Vector2(myBody.velocity.x, jumpForce);
        }

    }

    public void Run()
    {
        anim.Play("Run");
        animEvent.SetSmokeActive(true);

    }

    public void Idle()
    {
        anim.Play("Idle");

        animEvent.SetSmokeActive(false);
    }

    public void Die()
    {
        anim.Play("Die");
        animEvent.SetSmokeActive(false);
    }

    //check gem

    private void OnTriggerEnter2D(Collider2D other) {
        if(other.tag == Config.GEM_TAG)
        {
            //save gem
            int gem = GM.instance.GetGem();
            gem++;

            GM.instance.SetGem(gem);

            //update ui text
            GamePlayController.instance.CollectGem();

            //close gem
            other.gameObject.SetActive(false);

            //play sound
            SoundManager.instance.CollectCoin();
        }
    }

    private void OnCollisionEnter2D(Collision2D other) {
        if(other.gameObject.tag == Config.OBSTACLE_TAG)
        {
            GamePlayController.instance.GameOver();

            SoundManager.instance.Collision();
        }

        // Touching ground restarts the run animation only while the game is playing, so landing
        // after game over does not.
        if (other.gameObject.tag == Config.GROUND_TAG
            && GamePlayController.instance.gameState == Config.GameState.Playing)
        {
            gfx.GetComponent<AnimationEvent>().Run();
        }
    }
   
}
