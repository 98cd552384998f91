/*
 * Counts hits on a rope and, once its 5 points are used up, tells Parent to fall, only once.
 * Re-enabling the object resets the count.
 */
using UnityEngine;

public class CuerdaGolpe : MonoBehaviour 
{
	private bool Notified = false;
	private int VidasCuerda = 5;
	public ArtranacaIA Parent;
	public AudioClip SonidoCuerda;
	
	public void GolpeMagico()
	{
		// Two magic hits are enough: 5, then 2, then -1.
		VidasCuerda-= 3;
	}
	
	public void Lanzazo()
	{
		UPSound.PlayOneShot(SonidoCuerda,1f);
		VidasCuerda--;
	}
	public void Rayo()
	{
	}
	void Update () 
	{
		
		if(VidasCuerda <= 0 && Notified == false)
		{
			Parent.Caer();
			Notified = true;
			
		}
		
	}
	
	void OnEnable()
	{
		VidasCuerda = 5;
		Notified = false;
	}
	
}
