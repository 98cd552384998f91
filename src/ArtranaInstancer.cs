using UnityEngine;

/// <summary>
/// Makes the Artrana boss's creatures: one at each spawn point every time the boss climbs back.
/// </summary>
public class ArtranaInstancer : MonoBehaviour
{
	/// <summary>
	/// The creature's prefab.
	/// </summary>
	public GameObject Artrana;
	/// <summary>
	/// Where the creatures appear, one each.
	/// </summary>
	public Transform[] PuntosAparicion;

	/// <summary>
	/// Instantiates the creature at each spawn point, with the point's position and rotation.
	/// </summary>
	public void CrearArtranas()
	{
		if (Artrana == null || PuntosAparicion == null)
		{
			return;
		}
		for (int i = 0; i < PuntosAparicion.Length; i++)
		{
			if (PuntosAparicion[i] != null)
			{
				Instantiate(Artrana, PuntosAparicion[i].position, PuntosAparicion[i].rotation);
			}
		}
	}
}
