using UnityEngine;

/// <summary>
/// Класс для следования за главным героем камеры карты
/// </summary>
public class MapCamera : MonoBehaviour
{
	/// <summary>
	/// A z of -10 keeps the map camera in front of the 2D scene plane.
	/// </summary>
	private float _zPosition = -10f;

	[SerializeField] private Transform playerTransform;

	private void Update()
	{
		if (playerTransform)
		{
			transform.position = new Vector3(playerTransform.position.x,
				playerTransform.position.y,
				_zPosition);
		}
	}
}
