/*
 * Tracks the player's lives and saved coin total. Trigger contacts with tagged objects finish the
 * level or collect coins, and collisions with traffic spend a life or, once none remain, call the
 * UI's time-over handler, with both counts shown in on-screen text.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class player : MonoBehaviour
{

	public UIHandler m_UIHandler;

	public Text coins, life;

	public GameObject particle;

	public int i = 3;
	bool liffe = true;
	bool oncetrue = true;
	void Start()
	{
		m_UIHandler = FindObjectOfType<UIHandler>();
		life.text = i.ToString();
	}
	void Update()
	{
		
	}

	

	public void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "levelComplete")
		{
			m_UIHandler.GameComplete();
		}
		if (other.gameObject.tag == "Coins")
		{
			// Each coin adds 10 to the total stored in PlayerPrefs, so 40 becomes 50.
			PlayerPrefs.SetInt("TotalCoinsEarned", PlayerPrefs.GetInt("TotalCoinsEarned") + 10);
			coins.text = PlayerPrefs.GetInt("TotalCoinsEarned").ToString();
			// The particle is moved before the coin is destroyed, while the coin's position can
			// still be read.
			particle.transform.position = other.gameObject.transform.position;
			Destroy(other.gameObject);
		}
	}

	public void OnCollisionEnter(Collision other)
	{
		if(oncetrue=true)
		{
			oncetrue = false;
			
			if (other.gameObject.tag == "traffic")
			{

				// Starting from 3, three traffic hits bring lives to 0, and the next hit that gets
				// here calls TimeOver.
				if (i == 0)
				{
					m_UIHandler.TimeOver();
				}
				else
				{
					i = i - 1;
					life.text = i.ToString();
				}
			}
		}
	}
}
