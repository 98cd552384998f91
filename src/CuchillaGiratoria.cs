/*
 * Spinning blade hazard: Update spins it on every unpaused frame while a state is set, and the
 * states either shuttle the parent between two limit transforms with TiempoEspera pauses or, when
 * Infinita is set, tween the parent through PosicionesInfinito in a loop.
 */
using System;
using UnityEngine;

public class CuchillaGiratoria : BaseAI
{
	
	public float Velocidad;
	public float VelocidadMovimiento;
	
	private Transform thisTransform;
	public Transform LimiteIzquierda;
	public Transform LimiteDerecha;
	public float TiempoEspera;
	
	
	private bool DireccionDerecha = true;
	
	public bool Infinita;
	public Transform[]  PosicionesInfinito;
	private int Index;
	
	private void Start()
	{
		thisTransform = transform;
		
		if(Infinita){
			ChangeState(MoverInfinito, 1.0f);
		}else{
			ChangeState(Esperar, TiempoEspera);
		}
	}
	
	private void Update(){
		if(stateAction != null && !PauseManager.Pause){
			stateAction();
			
			thisTransform.Rotate(Vector3.forward * Velocidad * Time.deltaTime);
		}
	}
	
	
	private void Esperar(){
		
		// DireccionDerecha starts true, so the first trip goes left, and the flag flips after
		// every wait so the trips alternate.
		if(TimeScale > 1){
			if(DireccionDerecha){
				ChangeState(MoverIzquierda, 2f);
			}else{
				ChangeState(MoverDerecha, 2f);
			}
			DireccionDerecha = !DireccionDerecha;
		}
	}
	
	private void MoverIzquierda(){
		
		// The test reads the blade's own x but moves the parent; passing the limit hands control
		// back to Esperar.
		if(thisTransform.position.x > LimiteIzquierda.position.x){
			thisTransform.parent.Translate(Vector3.right*-1 * VelocidadMovimiento * Time.deltaTime);
		}else{
			ChangeState(Esperar, TiempoEspera);
		}
			
	}
	
	private void MoverDerecha(){
		
		if(thisTransform.position.x < LimiteDerecha.position.x){
			thisTransform.parent.Translate(Vector3.right * VelocidadMovimiento * Time.deltaTime);
		}else{
			ChangeState(Esperar, TiempoEspera);
		}
			
	}
	
	private void MoverInfinito(){
		
		// One tween starts per entry into this state, and Index then advances and wraps, so three
		// positions are visited 0, 1, 2, 0.
		if(initialising){
			iTween.MoveTo(thisTransform.parent.gameObject, iTween.Hash("speed", VelocidadMovimiento, "position", PosicionesInfinito[Index], "oncomplete", "MoverCompletado", "easetype", iTween.EaseType.linear));
			
			if(Index < PosicionesInfinito.Length - 1){
				Index++;
			}else{
				Index = 0;
			}											
		}
		
			
	}
	
	
	/// <summary>
	/// This is the tween's oncomplete message, which iTween sends to the tweened parent; a relay on
	/// the parent, such as DanioPinchos.MoverCompletado, passes it down to reach this method.
	/// </summary>
	private void MoverCompletado(){
		ChangeState(MoverInfinito, 2.0f);
	}
	
	
}
