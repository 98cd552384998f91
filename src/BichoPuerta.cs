/*
 * Handles a creature that reacts to spear hits and dies after a set number of them. Lanzazo is
 * called from outside for each hit; the creature runs on the timed states inherited from BaseAI,
 * with Update calling the current stateAction every frame.
 */
using UnityEngine;

public class BichoPuerta : BaseAI 
{
	private const float VolumenEfectos = 0.6F;
	
	private int HitCount;
	public int TotalHits;
	public PackedSprite Parpado;
	public PackedSprite Cuerpo;
	public GameObject ParpadoGO;
	public GameObject OjoGo;
	public AudioClip Golpe1;
	public AudioClip Golpe2;
	public AudioClip Golpe3;
	public AudioClip Golpe4;
	public AudioClip Muerte;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (stateAction != null)
			stateAction();
	}

	public void Lanzazo()
	{
		// Once Die is the current state, further hits are ignored, so the death sequence starts
		// only once.
		if (stateAction != Die)
		{
			// HitCount counts the hits already taken, so with TotalHits 3 the first three calls
			// react and the fourth starts Die.
			if (HitCount >= TotalHits)
			{
				ChangeState(Die, 0.45f);
			}
			else 
			{
				// The integer overload excludes its upper bound, giving 1 to 4, one value per hit
				// clip.
				int Rand = Random.Range (1, 5);
				
				if (Rand == 1)
				{
					UPSound.PlayOneShot(Golpe1, VolumenEfectos);
				}
				else if (Rand == 2)
				{
					UPSound.PlayOneShot(Golpe2, VolumenEfectos);
				}
				else if (Rand == 3)
				{
					UPSound.PlayOneShot(Golpe3, VolumenEfectos);
				}
				else if (Rand == 4)
				{
					UPSound.PlayOneShot(Golpe4, VolumenEfectos);
				}
				
				Cuerpo.PlayAnim(0);
				Parpado.PlayAnim(1);
				HitCount++;
			}
		}
	}

	private void Die()
	{
		if (initialising)
		{
			Destroy(ParpadoGO);
			Destroy(OjoGo);
			Cuerpo.PlayAnim(1);
			transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 1);
            GameSaveSystem.SaveObjectState(gameObject.name, SaveObject.States.MUERTO);
			UPSound.PlayOneShot(Muerte, VolumenEfectos);
		}
		
		// When the Die state's timer has run out, the whole object is removed.
		if (TimeScale > 1.0f)
		{
			Destroy(gameObject);
		}
	}
}
