using UnityEngine;

/// <summary>
/// The sling of the throwing mini-game. The projectile it holds is dragged with the finger (the
/// mouse) away from where it rests; on release it is launched the opposite way with a force that
/// grows with the pull, and MapliFollow.Fired is set. DestroyOnCollision hands it the next
/// projectile and calls Reset.
/// </summary>
public class AngryMapli : MonoBehaviour
{
	/// <summary>
	/// The projectile's rigidbody.
	/// </summary>
	public Rigidbody Mapli;
	/// <summary>
	/// The projectile's transform.
	/// </summary>
	public Transform MapliT;
	/// <summary>
	/// The projectile's collider: a drag starts only on it.
	/// </summary>
	public Collider MapliCollider;

	public float Fuerza = 300f;
	public float MaximoEstiramiento = 3f;
	public float MinimoEstiramiento = 0.2f;

	private Vector3 PosicionReposo;
	private bool Arrastrando;

	void Start ()
	{
		Reset();
	}

	/// <summary>
	/// Re-arms the sling for the projectile it now holds: it rests where it is, held still until
	/// it is launched.
	/// </summary>
	public void Reset()
	{
		Arrastrando = false;
		MapliFollow.Fired = false;
		if (MapliT != null)
		{
			PosicionReposo = MapliT.position;
		}
		if (Mapli != null)
		{
			Mapli.velocity = Vector3.zero;
			Mapli.isKinematic = true;
		}
	}

	void Update ()
	{
		if (MapliFollow.Fired || Mapli == null || MapliT == null || Camera.main == null)
		{
			return;
		}

		if (Input.GetMouseButtonDown(0))
		{
			Vector3 punto = PuntoTocado();
			Bounds caja = MapliCollider != null ? MapliCollider.bounds : new Bounds(MapliT.position, Vector3.one);
			// Only x and y count, the projectile is touched whatever its depth.
			punto.z = caja.center.z;
			Arrastrando = caja.Contains(punto);
		}

		if (Arrastrando && Input.GetMouseButton(0))
		{
			MapliT.position = PosicionReposo + Estiramiento(PuntoTocado());
		}

		if (Arrastrando && Input.GetMouseButtonUp(0))
		{
			Arrastrando = false;
			Vector3 estiramiento = Estiramiento(PuntoTocado());
			if (estiramiento.magnitude < MinimoEstiramiento)
			{
				// Too short a pull puts the projectile back.
				MapliT.position = PosicionReposo;
			}
			else
			{
				MapliT.position = PosicionReposo + estiramiento;
				Mapli.isKinematic = false;
				Mapli.AddForce(-estiramiento * Fuerza);
				MapliFollow.Fired = true;
			}
		}
	}

	/// <summary>
	/// The touched point in the world.
	/// </summary>
	Vector3 PuntoTocado()
	{
		return Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, MapliT.position.z));
	}

	/// <summary>
	/// The pull from the rest position to the point, in x and y, at most MaximoEstiramiento long.
	/// </summary>
	Vector3 Estiramiento(Vector3 punto)
	{
		Vector3 estiramiento = new Vector3(punto.x - PosicionReposo.x, punto.y - PosicionReposo.y, 0);
		if (estiramiento.magnitude > MaximoEstiramiento)
		{
			estiramiento = estiramiento.normalized * MaximoEstiramiento;
		}
		return estiramiento;
	}
}
