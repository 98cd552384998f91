/*
 * A lightning bolt is placed near the player on Start and then runs through states: Aviso warns
 * for 2, Pre strikes a player within 4 units, Repetir lasts 1, and Fin destroys the parent object.
 * Outside Aviso and Fin, a trigger strikes the player when both tag and name are Clippox, and any
 * trigger contact cuts to Fin.
 */
using UnityEngine;

public class RayoGaspa : BaseAI
{
	public PackedSprite 	Sprite;
	public Transform		LimiteIzquierda;
	public Transform	LimiteDerecha;
	public LayerMask		Suelo;
	public AudioClip		Rayo;
    

    // Use this for initialization
    private void Start () 
	{
		GameObject Target = GameObject.Find("Clippox");
		// The horizontal offset from the player; direccion gives a 1 in 5 chance of flipping it to the
		// other side.
		int desplazamiento = Random.Range(0,10);
		int direccion = Random.Range(0,5);
		// With no player the bolt stays where it was spawned.
		if(Target!=null)
		{
			// A player whose y angle is not 0 moves the offset to the other side.
			if(Target.transform.eulerAngles.y != 0)
				desplazamiento*=-1;
			if(direccion==0)
				desplazamiento*=-1;
		
			transform.position = new Vector3(Target.transform.position.x + desplazamiento,transform.position.y,0);
		
			RaycastHit h;
			// Rays are cast 20 units down against the Suelo layers, first from the bolt's x at the
			// player's height and otherwise straight below the player. A hit puts the bolt 0.5
			// below the ground point; with no hit it keeps its y.
			if(Physics.Raycast(new Vector3(transform.position.x, Target.transform.position.y, 0), Vector3.down, out h, 20, Suelo))
			{
				transform.position = new Vector3(transform.position.x, h.point.y-0.5f,0);	
			}
			else if(Physics.Raycast(Target.transform.position, Vector3.down, out h, 20, Suelo))
			{
				transform.position = new Vector3(Target.transform.position.x, h.point.y-0.5f,0);	
			}
		}
		ChangeState(Aviso,2f);
		
		
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(stateAction!=null)
			stateAction();
	}
	
	void Aviso()
	{
		if(initialising)
		{
			Debug.Log("AVISO");
			Sprite.PlayAnim(2);
			UPSound.PlayOneShot(Rayo,0.6f);
		}
		
		if(TimeScale>1)
		{
			ChangeState(Pre,0.1f);	
		}
	}
	void Pre()
	{
		if(initialising)
		{
			Debug.Log("PRE");
			GameObject Target = GameObject.Find("Clippox");
			if(Target!=null && Vector3.Distance(Target.transform.position, transform.position) < 4)
			{
				Target.SendMessage("RayoLanzar");
			}
			Sprite.PlayAnim(0);
		}
		
		if(TimeScale>1)
		{
			ChangeState(Repetir,1f);	
		}
	}
	void Repetir()
	{
		if(initialising)
		{
			Debug.Log("REPETIR");
			Sprite.PlayAnim(1);
		}
		 
		if(TimeScale>1)
		{
			ChangeState(Fin,0.1f);	
		}
	}
	void Fin()
	{
		if(initialising)
		{
			Sprite.PlayAnim(0);
		}
		// Destroys the parent, so the bolt must be spawned as a child.
		if(TimeScale>1)
			Destroy(transform.parent.gameObject);
	}

	void OnTriggerStay(Collider hit)
	{
		if(stateAction!=Aviso && stateAction!=Fin)
		{
		
			if(hit.tag=="Clippox" && hit.name == "Clippox")
			{
				Debug.Log("LLEGA AQUI1");
				hit.gameObject.SendMessage("RayoLanzar");
			}
			ChangeState(Fin,.1f);
		}
	}
	void OnTriggerEnter(Collider hit)
	{
		if(stateAction!=Aviso && stateAction!=Fin)
		{
			if(hit.tag=="Clippox" && hit.name == "Clippox")
			{
				Debug.Log("LLEGA AQUI2");
				hit.gameObject.SendMessage("RayoLanzar");
			}
			ChangeState(Fin,.1f);
		}
	}
	
	
	
}
