/*
 * Breaks the object locally or across a Photon room. StartBreak runs DestroyCrate directly when
 * Start found no Multiplayer, and otherwise calls it as an RPC on all clients. DestroyCrate sets
 * Break, which hides the renderer and collider and is streamed by OnPhotonSerializeView.
 */
using UnityEngine;

public class BreakableObject : Photon.MonoBehaviour
{
	private Multiplayer _multiplayer;
	public GameObject explosionPrefab;

	private PhotonView _networkView;
	public PhotonView NetworkView
	{
		get
		{
			if (_networkView == null)
			{
				_networkView = GetComponent<PhotonView>();
			}
			return _networkView;
		}
	}

	private bool _breaked;
	public bool Break
	{
		get
		{
			return _breaked;
		}
		set
		{
			// Only a change calls StateBreak, which gets the inverse: true disables both
			// components, and a repeated value does nothing.
			if (_breaked != value)
			{
				_breaked = value;
				StateBreak(!_breaked);
			}
		}
	}

	private void Start()
	{
		_multiplayer = FindObjectOfType<Multiplayer>();
	}
	public void StartBreak()
	{
		if (!_multiplayer)
		{
			DestroyCrate();
			return;
		}
		NetworkView.RPC("DestroyCrate", PhotonTargets.All, new object[0]);
	}
	
	private void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
		if (stream.isWriting)
		{
			stream.SendNext(Break);
		}
		else
		{
			Break = (bool)stream.ReceiveNext();
		}
	}

	[PunRPC]
	void DestroyCrate()
	{
		Break = true;
		GameObject expl = (GameObject)Instantiate(explosionPrefab, transform.position, Quaternion.identity);
		Destroy(expl, 3);
		// The object itself is destroyed, one second later, only when offline.
		if (_multiplayer == null)
		{
			Destroy(gameObject, 1);
		}
	}

	public void StateBreak(bool state)
	{
		GetComponent<Renderer>().enabled = state;
		GetComponent<Collider>().enabled = state;
	}
}
