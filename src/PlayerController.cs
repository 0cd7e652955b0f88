/*
 * Moves the player from the input axes, offers an Interactable in range for use, and toggles
 * between a solid and a ghost physics layer. Update reads input and sets the velocity that
 * FixedUpdate applies, so each physics step uses the latest frame's input.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour 
{
	public SpriteRenderer thisRenderer;

	public float Velocity;
	
	Vector3 velocity;
	Rigidbody2D body;
	Animator thisAnimator;
	Transform thisTransform;
	Collider2D thisCollider;

	LayerMask GhostLayer;
	LayerMask SolidLayer;

	bool solid;

	public Text interactText;
	public Text solidText;

	void Awake()
	{
		body = GetComponent<Rigidbody2D>();
		thisAnimator = GetComponentInChildren<Animator>();
		thisTransform = GetComponent<Transform>();

		GhostLayer = LayerMask.NameToLayer("PlayerGhost");
		SolidLayer = LayerMask.NameToLayer("PlayerSolid");

		solid = true;
		gameObject.layer = SolidLayer;

		Color col = thisRenderer.color;
		col.a = 0.9f;
		thisRenderer.color = col;
	}

	void Update()
	{
		// Velocity is rebuilt each frame, so releasing input stops the player at once.
		velocity = new Vector3();

		var horz = Input.GetAxis("Horizontal");
		var vert = Input.GetAxis("Vertical");
		
		if(horz != 0)
		{
			velocity.x = horz * Velocity;
		}
		if(vert != 0)
		{
			velocity.y = vert * Velocity;
        }

        if(thisAnimator != null)
        {
            thisAnimator.SetFloat("Direction", velocity.x);
        }

		// Only the first Interactable the overlap returns within 5 units is labelled and used.
		Collider2D[] cols = Physics2D.OverlapCircleAll(thisTransform.position, 5);

		interactText.text = string.Empty;

		foreach(Collider2D col in cols)
		{
			Interactable i = col.GetComponent<Interactable>();
			if(i != null)
			{
				interactText.text = "E - Use " + col.gameObject.name;
				// The action fires when the Interact button is released.
				if(Input.GetButtonUp("Interact"))
				{
					i.Interact();
				}
				break;
			}
		}

		if(Input.GetKeyUp(KeyCode.R))
		{
			Application.LoadLevel("Scene");
		}

		if(Input.GetKeyUp(KeyCode.Escape))
		{
			Application.Quit();
		}

		var oldSolid = solid;
		if(Input.GetButtonUp("Solidify"))
		{
			solid = !solid;
		}

		// Layer, transparency and hint change only when the mode flips: solid is 0.9 alpha, ghost
		// 0.4, and the hint names the mode a press would switch to.
		if(solid != oldSolid)
		{
			if(solid)
			{
				gameObject.layer = SolidLayer;
				
				Color col = thisRenderer.color;
				col.a = 0.9f;
				thisRenderer.color = col;
				
				solidText.text = "Q - Ghost";
			}
			else
			{
				gameObject.layer = GhostLayer;
				
				Color col = thisRenderer.color;
				col.a = 0.4f;
				thisRenderer.color = col;
				
				solidText.text = "Q - Solid";
			}
		}
	}

	void FixedUpdate()
	{
		body.velocity = velocity;
	}
}
