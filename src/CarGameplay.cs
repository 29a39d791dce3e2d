/*
 * Relays this object's trigger enters and exits and its collisions to the scene's PlayerFlow,
 * passing the other object's tag; events are dropped if no PlayerFlow was found at Start.
 */
using UnityEngine;

public class CarGameplay : MonoBehaviour
{
	PlayerFlow _playerFlow;
	void Start()
	{
		_playerFlow = (PlayerFlow)FindObjectOfType(typeof(PlayerFlow));
	}

	void OnTriggerEnter(Collider collider)
	{
		if (_playerFlow == null)
			return;
		_playerFlow.onTrigger(collider.gameObject.tag, collider, true);
	}

	void OnTriggerExit(Collider collider)
	{
		if (_playerFlow == null)
			return;
		_playerFlow.onTrigger(collider.gameObject.tag, collider, false);
	}

	void OnCollisionEnter( Collision collision )
	{
		if (_playerFlow == null)
			return;

		// Only the first contact point of the collision is passed on.
		_playerFlow.PlayerCollision(collision.gameObject.tag, collision.contacts[0].point, collision.gameObject);
	}
}
