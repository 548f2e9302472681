/*
 * Turns the movement axes into a direction each frame, sets the walking and repairing animator
 * flags from it and the Space key, and moves the rigidbody in FixedUpdate. Wrench calls Repair
 * when it touches a turret while isRepairing is set. The turret found is cached in t until Space
 * is released, so further repairs in that hold heal that same turret.
 */
using UnityEngine;

public class Player : Entity
{
    public float playerSpeed;

    private bool isWalking = false;
    public bool isRepairing = false;
    public float repairAmt = 30f;

    private Animator ac;

    private AudioSource[] _as;
    private Vector2 playerInput;
    private Vector2 playerDelta;
    private Rigidbody2D rb;
    private Turret t;
    void Awake()
    {
        _as = gameObject.GetComponents<AudioSource>();
    }
    // Start is called before the first frame update
    void Start()
    {
        setMovespeed(playerSpeed);
        playerInput = Vector2.zero;
        playerDelta = Vector2.zero;
        rb = gameObject.GetComponent<Rigidbody2D>();

        ac = gameObject.GetComponent<Animator>();
        t = null;

    }

    public void Repair(Transform turret)
    {
        if (t == null)
        {
            t = turret.GetComponent<Turret>();
        }
        t.Heal(repairAmt);
        t.UpdateHealth();
        // The upper bound is exclusive, so any of the audio sources can play.
        int rand = Random.Range(0,_as.Length);
        _as[rand].Play();
    }

    // Update is called once per frame
    void Update()
    {
        // Normalizing keeps diagonal movement as fast as straight movement.
        playerInput = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical")).normalized;

        // Moving cancels repairing, so repairing happens only while standing still with Space
        // held.
        if (playerInput != Vector2.zero)
        {
            isWalking = true;
            isRepairing = false;
        }
        else
        {
            if (Input.GetKey(KeyCode.Space))
            {
                isRepairing = true;
            } 
            else
            {
                isRepairing = false;
                isWalking = false;
            }
        }
        
        if (Input.GetKeyUp(KeyCode.Space))
        {
            isRepairing = false;
            t = null;
        }

        ac.SetBool("IsRepairing", isRepairing);
        ac.SetBool("IsWalking",isWalking);
    }

    private void FixedUpdate()
    {        
        // Inside FixedUpdate, Time.deltaTime is the fixed step, so each step moves speed times
        // that step.
        playerDelta = playerInput * getMoveSpeed() * Time.deltaTime;
        rb.MovePosition((Vector2)transform.position + playerDelta);
    }
}
