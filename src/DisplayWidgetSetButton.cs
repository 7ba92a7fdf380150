/*
 * Switches a purchase panel between a one-price layout and a two-price layout, then wires its
 * buttons to click handlers held in the public delegate fields. Each SetMoney overload shows or
 * hides the info label, price images and buy buttons, so the last call decides which layout is
 * visible. Callers must assign the delegate fields before calling SetMoney, because each call
 * stores the delegate value the field holds at that moment; reassigning a field afterwards does
 * not reach the buttons until SetMoney runs again.
 */
using UnityEngine;

public class DisplayWidgetSetButton : MonoBehaviour {
	public GameObject infoLabel;
	public GameObject moneyImage;
	public GameObject otherMoneyImage;
	
	public UILabel moneyLabel;
	public UILabel otherMoneyLabel;
	
	public GameObject moneyBuyButton;
	public GameObject moneyBuyButton2;
	public GameObject otherMoneyBuyButton2;
	
	public GameObject CancelButton;
	
	public UIEventListener.VoidDelegate OnClickSureBuyMoney1;
	
	public UIEventListener.VoidDelegate OnClickSureBuyMoney2;
	
	public UIEventListener.VoidDelegate OnClickSureBuyOtherMoeny2;
	
	public UIEventListener.VoidDelegate OnClickCancel;
		
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// With isHave true, the text goes into infoLabel's own UILabel and the price image is hidden;
	/// with isHave false, it goes into moneyLabel and the price image is shown.
	/// </summary>
	public void SetMoney(string moneyNumber,bool isHave)
	{
		if(isHave)
		{
			infoLabel.GetComponent<UILabel>().text = moneyNumber;
			if(!infoLabel.activeSelf)
				infoLabel.SetActive(true);
			if(moneyImage.activeSelf)
				moneyImage.SetActive(false);
			
			moneyBuyButton.GetComponent<UISprite>().spriteName = "sc_yes";
		}
		else
		{
			moneyLabel.text = moneyNumber;
			// Only x changes, to -70, while y and z are kept; the two-price overload moves the
			// same image to -220, so every call resets it.
			moneyImage.transform.localPosition = new Vector3(-70,moneyImage.transform.localPosition.y,moneyImage.transform.localPosition.z);
			if(!moneyImage.activeSelf)
				moneyImage.SetActive(true);
			if(infoLabel.activeSelf)
				infoLabel.SetActive(false);
		
			moneyBuyButton.GetComponent<UISprite>().spriteName = "sc_buy0";
		}
		if(otherMoneyImage.activeSelf)
			otherMoneyImage.SetActive(false);
		if(!moneyBuyButton.activeSelf)
			moneyBuyButton.SetActive(true);
		if(moneyBuyButton2.activeSelf)
			moneyBuyButton2.SetActive(false);
		if(otherMoneyBuyButton2.activeSelf)
			otherMoneyBuyButton2.SetActive(false);
		
		// Assigning onClick replaces any earlier handler rather than adding to it.
		UIEventListener.Get(moneyBuyButton).onClick = OnClickSureBuyMoney1;
		UIEventListener.Get(CancelButton).onClick = OnClickCancel;
	}
	
	public void SetMoney(string moneyNumber , string otherMoneyNumber,bool canGold)
	{
		
		moneyLabel.text = moneyNumber;
		otherMoneyLabel.text = otherMoneyNumber;
		
		// Disabling the collider when canGold is false stops the button from receiving clicks, not
		// just changing its sprite.
		moneyBuyButton2.GetComponent<BoxCollider>().enabled = canGold;
		
		if(canGold){
			moneyBuyButton2.GetComponent<UISprite>().spriteName = "sc_buy_jb1";
		}
		else{
			moneyBuyButton2.GetComponent<UISprite>().spriteName = "sc_buy_jb2";
		}
	
		moneyImage.transform.localPosition = new Vector3(-220,moneyImage.transform.localPosition.y,moneyImage.transform.localPosition.z);
		if(!moneyImage.activeSelf)
			moneyImage.SetActive(true);
		if(!otherMoneyImage.activeSelf)
			otherMoneyImage.SetActive(true);
		if(infoLabel.activeSelf)
			infoLabel.SetActive(false);
		if(moneyBuyButton.activeSelf)
			moneyBuyButton.SetActive(false);
		if(!moneyBuyButton2.activeSelf)
			moneyBuyButton2.SetActive(true);
		if(!otherMoneyBuyButton2.activeSelf)
			otherMoneyBuyButton2.SetActive(true);
		
		UIEventListener.Get(moneyBuyButton2).onClick = OnClickSureBuyMoney2;
		UIEventListener.Get(otherMoneyBuyButton2).onClick = OnClickSureBuyOtherMoeny2;
		UIEventListener.Get(CancelButton).onClick = OnClickCancel;
		
	}
}
