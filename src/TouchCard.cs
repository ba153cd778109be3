/*
 * Handles touch input for the card round and sits on the same object as CardManager. A touch that
 * hits a collider tagged "Card" becomes the first or second choice and is flipped face up. Once
 * both choices are set and no flip is running, CardGameFunction compares them by material name. A
 * match hides both cards and adds crystals, while a mismatch flips both back and costs two
 * seconds. RotateFrontCard also drives CardManager's open-all and close-all steps.
 */
using UnityEngine;
using System.Collections;

public class TouchCard : MonoBehaviour {


	private Ray ray;
	private RaycastHit hit = new RaycastHit();
	private GameObject[] CardChoosen = new GameObject[2];

	private Quaternion quaternionCard;

	/// <summary>
	/// Shared by every RotateFrontCard coroutine: it turns true when any flip starts and false when
	/// any flip finishes. While it is true, new touches are ignored and pairs are not compared.
	/// </summary>
	private bool rotatingCard;
	private GameObject thisCard;

	/// <summary>
	/// Counts matches for the crystal bonus. Nine matches pay 2, 1, 2, 3, 4, 5, 6, 7 and 8, for a
	/// total of 38.
	/// </summary>
	private int bonusCrystal;
	
	/// <summary>
	/// Matched pairs so far. Nine pairs use up all eighteen cards.
	/// </summary>
	private int CardPicked;
	
	
	// Use this for initialization
	void Start () {
		rotatingCard = false;
		bonusCrystal = 0;
		
	}
	
	// Update is called once per frame
	void Update () {

		if(GetComponent<CardManager>().canPlay==true)
		{
			if(Input.touchCount>0)
			{
				if(Input.GetTouch(0).phase == TouchPhase.Began)
				{
					ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);

					if(Physics.Raycast(ray, out hit))
					{
						Debug.Log(rotatingCard);
						if(hit.collider.tag == "Card" && rotatingCard==false)
						{
			  				if(CardChoosen[0] == null)
			   				{
				   				CardChoosen[0] = hit.collider.gameObject;
				   				thisCard = CardChoosen[0];
				   				Debug.Log(CardChoosen[0]);
			    			}
			    			else if(CardChoosen[0] != null)
			   				{
				   				CardChoosen[1] = hit.collider.gameObject;
				   				thisCard = CardChoosen[1];
				   				Debug.Log(CardChoosen[1]);
			    			}

		     				if(thisCard.GetComponent<CardStatus>().FrontImage==false)
		     				{

		      					StartCoroutine(RotateFrontCard(Quaternion.Euler(0, 90, 0), thisCard));
		      					thisCard.GetComponent<CardStatus>().FrontImage=true;
		      				}
	  					}
	 				}
	  			}
		   }
  
  	 	 // Sits inside the canPlay check, so no pair is judged after the timer runs out.
  	 	 if(rotatingCard == false && CardChoosen[0] != null && CardChoosen[1] != null)
  			{
   				CardGameFunction();
   				Debug.Log("CardGameFunction");
 
  			}
  	}
	}


	void CardGameFunction()
	{
		if(CardChoosen[0] != null && CardChoosen[1] != null)
  		{ 	
   			if(CardChoosen[0].GetComponent<Renderer>().material.name == CardChoosen[1].GetComponent<Renderer>().material.name)
   			{
    			// Equal names mean the same card was touched twice. Clearing only the second
    			// choice keeps it as the first, still face up.
    			if(CardChoosen[0].name == CardChoosen[1].name)
    			{
     				CardChoosen[1]=null;
    			}
    			else if (CardChoosen[0].name != CardChoosen[1].name)
    			{
					if(bonusCrystal==0)
					{
     					GetComponent<CardManager>().crystal+=2;
						bonusCrystal++;
					}
					else if(bonusCrystal>0)
					{
                        GetComponent<CardManager>().crystal += bonusCrystal;
						bonusCrystal++;
					}

     				CardPicked++;
     				GetComponent<CardManager>().UpdateScoreText();
     
     				CardChoosen[0].SetActive(false);
     				CardChoosen[1].SetActive(false);
     
     				CardChoosen[0] = null;
     				CardChoosen[1] = null;
					
					// At nine pairs, CardManager zeroes its timer and ends the round early. The
					// count is reset for later use.
					if(CardPicked == 9)
					{
						GetComponent<CardManager>().DoneEarlier = true;
						CardPicked=0;
					}

   				}
   				rotatingCard = false;
		}
   	    else if(CardChoosen[0].name != CardChoosen[1].name)
   	    {
   	 	StartCoroutine(RotateFrontCard(Quaternion.Euler(0, 270, 0), CardChoosen[0]));
   	 	StartCoroutine(RotateFrontCard(Quaternion.Euler(0, 270, 0), CardChoosen[1]));
   	 	GetComponent<CardManager>().cardGameDuration -= 2;
   	 	GetComponent<CardManager>().UpdateDurationText();
   	 	CardChoosen[0].GetComponent<CardStatus>().FrontImage=false;
   	 	CardChoosen[1].GetComponent<CardStatus>().FrontImage=false;
   	 	
   	 	CardChoosen[0]=null;
   	 	CardChoosen[1]=null;
   	    }
  		}
	}
	
	IEnumerator RotateFrontCard(Quaternion end, GameObject card)
	{
  		rotatingCard = true;
  		Debug.Log("Rotating");
  		float speed = 360;
		GetComponent<CardManager>().flipCardSound();
		
  		// Turns at 360 degrees a second. A 90-degree rotation leaves a card face up and a
  		// 270-degree one leaves it face down, so a flip between them takes about half a second.
  		while(card.transform.rotation !=end)
  		{
   			card.transform.rotation = Quaternion.RotateTowards(card.transform.rotation, end, speed*Time.deltaTime);
   			yield return null;
  		}
   
  		Debug.Log("Done rotating");
  		rotatingCard = false;
	}
	
	public void OpenAllCard(GameObject[] Card)
	{
		for(int a=0; a<18;a++)
		{
			StartCoroutine(RotateFrontCard(Quaternion.Euler(0, 90, 0), Card[a]));
		}
	}
	
	
	public void CloseAllCard(GameObject[] Card)
	{
			for(int a=0; a<18;a++)
		{
			StartCoroutine(RotateFrontCard(Quaternion.Euler(0, 270, 0), Card[a]));
		}
	}
}
