/*
 * Reads input in Update and applies it in FixedUpdate. Horizontal motion changes position
 * directly, and a jump sets velocity when a ground raycast hits. Health is a static field that
 * enemies lower, and the scene reloads when it reaches zero. Gun calls Dash when its serum runs
 * out.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour {
	private Rigidbody2D rb;
	float speed = 4f;
	float jumpForce = 12f;
	bool canJump = false;
	bool jumpPressed;
	[SerializeField] public Animator anim;
	[SerializeField] private LayerMask groundLayer;
	float dashRange = 12f;
	bool canDash = true;
	[SerializeField] private TrailRenderer tRenderer;
	public Gun gun;
	public static int hp;
    float xMov;
    Vector3 movHorizontal;
	private void Start() {
		hp = 10;
		rb = GetComponent<Rigidbody2D>();
	}

	private void Update() {
		if(hp <= 0)
		{
			SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
		}
		InputAndCalculations();
	}
    private void FixedUpdate()
    {
        Jump();
        ApplyMovement();
    }
    private void InputAndCalculations()
    {
        xMov = Input.GetAxisRaw("Horizontal");
        // OR-ing keeps a press seen in Update until the next FixedUpdate consumes it, so presses
        // between physics steps are not lost.
        jumpPressed |= Input.GetKeyDown(KeyCode.UpArrow);
        if (xMov > 0)
        {
            transform.rotation = Quaternion.Euler(0, 0, 0);

        }
        else if (xMov < 0)
        {
            transform.rotation = Quaternion.Euler(0, 180, 0);

        }
        movHorizontal = (new Vector3(xMov, 0, 0)) * speed;
    }
   
    private void ApplyMovement()
    {
        if (movHorizontal != Vector3.zero)
        {
            anim.SetBool("Moving", true);
            rb.transform.position += (movHorizontal) * Time.fixedDeltaTime;
        }
        else
        {
            anim.SetBool("Moving", false);
        }
    }
    void Jump() {
		
		// The player counts as grounded when a ray reaching 1 unit below the pivot hits
		// groundLayer.
		if(Physics2D.Raycast(transform.position, Vector3.down, 1f, groundLayer)){
			canJump = true;
        }
        else
        {
			canJump = false;
        }

		if(jumpPressed && canJump){
			canJump = false;
			rb.velocity = Vector2.up * jumpForce;
		}
		jumpPressed = false;
	}

	public void Dash()
    {
		// Dashing needs a held direction. It sets velocity to 12 units per second that way and
		// refills the gun's serum.
		if(xMov != 0)
        {
			tRenderer.enabled = true;
			canDash = false;
            StartCoroutine(DashCD());
			rb.velocity = new Vector2(xMov, 0) * dashRange;
			gun.serum = gun.maxSerum;
		}

    }
	IEnumerator DashCD()
    {
		yield return new WaitForSeconds(1f);
		tRenderer.enabled = false;
	}
	
}
