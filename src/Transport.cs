/*
 * Networked vehicle that tracks seat occupants by player name. Seat 0 is the driver. Entering,
 * leaving or a player disconnecting all rewrite the seat list, compact it and then let the seat-0
 * player claim Photon ownership. Photon serialization carries occupancy, health, death state and
 * every seat name to the other clients. Remote copies go kinematic while anyone sits inside.
 */
using System.Collections.Generic;
using UnityEngine;

public class Transport : TransportHealth
{
	protected ItemFunctions ItemFunctions;
	public TransoprtNames m_TransportTextName;
	public int maxPlayersInCar;
	public bool b_PlayerInCar;
	public List<string> playerInCar;
	public bool ObjectIsKinematic;
	public GameObject playerOwner;

	public Rigidbody Rigidibody;

	protected virtual void Awake()
	{
		ItemFunctions = GetComponent<ItemFunctions>();
		// Fills the list with one empty string per seat. SitDownCar, ExitCar and serialization
		// then index it up to maxPlayersInCar.
		for (int i = 0; i < maxPlayersInCar; i++)

		{
			playerInCar.Add(string.Empty);
		}

		Rigidibody = GetComponent<Rigidbody>();

		// In a networked room only the owner sets full health; other clients get currentHP from
		// the stream. Offline or outside a room, every copy sets it.
		if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)

		{
			if (photonView.isMine)

				currentHP = MaxHP;
		}
		else
			currentHP = MaxHP;
	}

	protected virtual void Start()
	{
		// Name labels are hidden in single player. Update skips them there too.
		if (GameManager.Instance.single)

		{
			for (int i = 0; i < maxPlayersInCar; i++)

			{
				m_TransportTextName.slotName[i].gameObject.SetActive(false);
			}
		}
	}

	private void Update()
	{
		if (!GameManager.Instance.single)

		{
			for (int i = 0; i < maxPlayersInCar; i++)
			{
				m_TransportTextName.slotName[i].text = playerInCar[i];

				// Points each label's forward along the camera-to-vehicle direction, so all labels
				// turn with the view.
				m_TransportTextName.slotName[i].transform.forward = -(Camera.main.transform.position - transform

					.position).normalized;
			}
		}
	}

	public virtual void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
		if (stream.isWriting)
		{
			stream.SendNext(b_PlayerInCar);

			// Read order must match write order exactly: flag, float HP, bool death, then one
			// string per seat. Both sides loop over playerInCar.Count, so every client needs the
			// same seat count.
			stream.SendNext((float)currentHP);



			stream.SendNext((bool)isDead);

			for (int i = 0; i < playerInCar.Count; i++)
			{
				stream.SendNext(playerInCar[i]);
			}
		}
		else
		{
			b_PlayerInCar = (bool)stream.ReceiveNext();

			currentHP = (float)stream.ReceiveNext();

			isDead = (bool)stream.ReceiveNext();

			for (int i = 0; i < playerInCar.Count; i++)
			{
				playerInCar[i] = (string)stream.ReceiveNext();
			}

			// Remote copies turn kinematic while occupied, so the owner's physics drives them; once
			// unoccupied they take the item's own kinematic flag again.
			if (b_PlayerInCar)

			{
				Rigidibody.isKinematic = true;
			}
			else
				Rigidibody.isKinematic = ItemFunctions.m_ObjectIsKinematic;
		}
	}

	public virtual void SitDownOrQuitInCar(bool active, bool driver, GameObject owner)
	{
		// Records occupancy and the owner GameObject. OnDisable and SetSlid later use that owner.
		b_PlayerInCar = active;

		if (active)
			SetSlider();

		playerOwner = owner;
	}

	public void SitDownCar(string playerName)
	{
		// The name goes into the first empty seat. Repeat calls with the same name are ignored. If
		// every seat is taken, nothing changes.
		if (!playerInCar.Contains(playerName))

		{
			for (int i = 0; i < maxPlayersInCar; i++)

			{
				if (playerInCar[i] == string.Empty)

				{
					playerInCar[i] = playerName;
					break;
				}
			}
		}
	}

	public void ExitCar(string playerName)
	{
		if (playerInCar.Contains(playerName))

		{
			for (int i = 0; i < maxPlayersInCar; i++)

			{
				if (playerInCar[i] == playerName)

				{
					playerInCar[i] = string.Empty;
					break;
				}
			}
		}

		// The list is compacted first so the next occupant lands in seat 0. CarDriver then decides
		// whether this client takes ownership.
		SortPlayer();
		OwnerShip(CarDriver());
	}

	/// <summary>
	/// Bubbles empty strings toward the end while keeping the order of names. Example: ["", "B",
	/// "C"] becomes ["B", "C", ""]. The outer loop repeats the pass Count times, so empties that
	/// are several places deep still move all the way to the end.
	/// </summary>
	public void SortPlayer()
	{
		string nameString = string.Empty;

		for (int i = 0; i < playerInCar.Count; i++)
		{
			for (int x = 0; x < playerInCar.Count - 1; x++)
			{
				if (playerInCar[x] == string.Empty)
				{
					nameString = playerInCar[x + 1];

					playerInCar[x + 1] = playerInCar[x];

					playerInCar[x] = nameString;
				}
			}
		}
	}

	/// <summary>
	/// Only acts when true. It requests Photon ownership if another client holds the view, then
	/// marks the item as taken and occupied. A false argument changes nothing here.
	/// </summary>
	void OwnerShip(bool active)
	{
		if (active)

		{
			if (!photonView.isMine)

				photonView.RequestOwnership();

			ItemFunctions.m_Take = active;
			b_PlayerInCar = active;
		}
	}

	public bool CarDriver()
	{
		// True only when the local player's name is in seat 0.
		if (playerInCar.Count > 0 && (playerInCar[0] == PhotonNetwork.playerName))

		{
			return true;
		}

		return false;
	}

	public int PlayerInVechileCurrent()
	{
		int i = 0;
		// Counts the non-empty seats. For example, ["A", "", "B"] gives 2.
		foreach (var k in playerInCar)

		{
			if (k != string.Empty)

				i += 1;
		}

		return i;
	}

	void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
	{
		if (playerInCar.Contains(otherPlayer.name))

		{
			for (int i = 0; i < maxPlayersInCar; i++)

			{
				if (playerInCar[i] == otherPlayer.name)

				{
					playerInCar[i] = string.Empty;

					// Freeing seat 0 means the driver left, so occupancy clears.
					if (i == 0)

						b_PlayerInCar = false;

					break;
				}
			}
		}

		// The owning client also drops its take and occupancy flags. The following ownership call
		// can then set them again if the local player is now in seat 0.
		if (photonView.isMine)
		{
			if (gameObject != null)

			{
				ItemFunctions.m_Take = false;
				b_PlayerInCar = false;
			}
		}

		SortPlayer();
		OwnerShip(CarDriver());
	}

	void OnDisable()

	{
		if (playerOwner != null)
		{
			// Hands the vehicle's current velocity to the player's OutWithCar when the vehicle is
			// disabled.
			playerOwner.GetComponent<PlayerMain>().OutWithCar(gameObject, Rigidibody.velocity);
		}
	}

	public override void SetSlid()

	{
		if (playerOwner != null)
		{
			SetSlider();
		}
	}
}
