/*
 * Runs the vehicle picker. It spawns a preview of the chosen vehicle, highlights its button and
 * name, shows either a price or "Next" depending on the stored lock, and fills four specification
 * bars. OnNext then does one of three things: it buys the vehicle with coins, starts an unlock-all
 * purchase when coins are short, or, for an owned vehicle, shows an ad and loads the level.
 * showPopup reads the saved current vehicle, and each selection saves it back.
 * mInstantiatedVehicle holds the single preview, which is replaced on each selection and destroyed
 * on close.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class PlayerSelectionHandler : MonoBehaviour {
	public static PlayerSelectionHandler mInstance;

	/// <summary>
	/// Index of the vehicle last passed to InstantiateVehicle; OnNext and OnPurchase act on this
	/// index.
	/// </summary>
	public int currentPlayerIndex;
	public GameObject PlayerSelectionPopup;

	[Header("Tweens")]
	public GameObject mShowcaseVehicle;
	public GameObject Tween_SelectVehicle1Button;
	public GameObject Tween_SelectVehicle2Button;
	public GameObject Tween_SelectVehicle3Button;
	public GameObject Tween_SelectVehicle4Button;
	public GameObject Tween_SelectVehicle5Button;
	public GameObject Tween_SelectVehicle6Button;
	public GameObject Tween_NextButton;
	public GameObject TweenSpecification_Speed;
	public GameObject TweenSpecification_Grip;
	public GameObject TweenSpecification_Stability;
	public GameObject TweenSpecification_Tilt;

	[Header("Functionality")]
	public GameObject [] mVehicles;
	[Header("Functionality")]
	public GameObject [] mVehicleNames;
	/// <summary>
	/// Prices by vehicle index. The price shows on the Next button while a vehicle is locked and is
	/// taken from the total coins on purchase.
	/// </summary>
	public int [] mVehiclePrices;
	public GameObject [] mVehicleSpecificationValues;
	public GameObject [] mSelectVehicleButtons;
	public Texture  mNormalButonTexture;
	public Texture  mHighlightButtonTexture;
	public GameObject mInstantiatedVehicle;
	public GameObject mVehicleInstantiatePoint;
	public Text mNextText;
	public GameObject mNext_CoinLogo;
	public GameObject mPurchaseConfirmationPopup;
	public GameObject mNotEnoughCoinsPopup;
	/// <summary>
	/// The four bar images in mVehicleSpecificationValues map in order to these speed, grip,
	/// stability and tilt arrays. Each array has six fill fractions, one per vehicle, so
	/// FillSpecification needs an index from 0 to 5.
	/// </summary>
	public float [] Specification_SpeedValues = new float []{0.3f,0.4f,0.5f,0.56f,0.76f,0.78f};
	public float [] Specification_GripValues = new float []{0.34f,0.36f,0.50f,0.76f,0.76f,0.70f};
	public float [] Specification_StabilityValues = new float []{0.6f,0.68f,0.76f,0.35f,0.56f, 0.88f};
	public float [] Specification_TiltValues = new float []{0.35f,0.56f,0.87f, 0.6f,0.65f,0.9f};

	// Use this for initialization
	void Awake () {
		mInstance = this;
		// Applies to index 0 the same call OnPurchase makes after a purchase, so vehicle 0 starts
		// in the state a bought vehicle has.
		GameData.SetPlayerLock(0);
	}
	
	public void showPopup(){
		mShowcaseVehicle.SetActive(false);
		InstantiateVehicle(GameData.GetCurrentVehicle());
		
		iTween.ScaleTo(PlayerSelectionPopup.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1f,"islocal",true, "time", 0.01f, "easetype", iTween.EaseType.easeInOutSine));
		
		// Vehicle buttons slide to their local origin 0.2s apart, starting at 0.1s, and the Next
		// button follows last at 1.3s. The four specification rows use the same 0.1s to 0.7s
		// delays as the first four buttons.
		iTween.MoveTo(Tween_SelectVehicle1Button.gameObject, iTween.Hash("position", new Vector3(0,0,0),"islocal",true, "delay", 0.1f,"easetype", iTween.EaseType.easeInOutElastic, "time", 0.2f));
		iTween.MoveTo(Tween_SelectVehicle2Button.gameObject, iTween.Hash("position", new Vector3(0,0,0),"islocal",true, "delay", 0.3f,"easetype", iTween.EaseType.easeInOutElastic, "time", 0.2f));
		iTween.MoveTo(Tween_SelectVehicle3Button.gameObject, iTween.Hash("position", new Vector3(0,0,0),"islocal",true, "delay", 0.5f,"easetype", iTween.EaseType.easeInOutElastic, "time", 0.2f));
		iTween.MoveTo(Tween_SelectVehicle4Button.gameObject, iTween.Hash("position", new Vector3(0,0,0),"islocal",true, "delay", 0.7f,"easetype", iTween.EaseType.easeInOutElastic, "time", 0.2f));
		iTween.MoveTo(Tween_SelectVehicle5Button.gameObject, iTween.Hash("position", new Vector3(0,0,0),"islocal",true, "delay", 0.9f,"easetype", iTween.EaseType.easeInOutElastic, "time", 0.2f));
		iTween.MoveTo(Tween_SelectVehicle6Button.gameObject, iTween.Hash("position", new Vector3(0,0,0),"islocal",true, "delay", 1.1f,"easetype", iTween.EaseType.easeInOutElastic, "time", 0.2f));
		iTween.MoveTo(Tween_NextButton.gameObject, iTween.Hash("position", new Vector3(0,0,0),"islocal",true, "delay", 1.3f,"easetype", iTween.EaseType.easeInOutSine, "time", 0.3f));
		iTween.MoveTo(TweenSpecification_Speed.gameObject, iTween.Hash("position", new Vector3(0,0,0),"islocal",true, "delay", 0.1f,"easetype",iTween.EaseType.easeInOutElastic, "time", 0.2f));
		iTween.MoveTo(TweenSpecification_Grip.gameObject, iTween.Hash("position", new Vector3(0,0,0),"islocal",true, "delay", 0.3f,"easetype", iTween.EaseType.easeInOutElastic, "time", 0.2f));
		iTween.MoveTo(TweenSpecification_Stability.gameObject, iTween.Hash("position", new Vector3(0,0,0),"islocal",true, "delay", 0.5f,"easetype", iTween.EaseType.easeInOutElastic, "time", 0.2f));
		iTween.MoveTo(TweenSpecification_Tilt.gameObject, iTween.Hash("position", new Vector3(0,0,0),"islocal",true, "delay", 0.7f,"easetype", iTween.EaseType.easeInOutElastic, "time", 0.2f));
	}
	
	public void ClosePopup(){
		// The preview is removed here, and showPopup spawns a fresh one the next time the popup
		// opens.
		Destroy(mInstantiatedVehicle);
		
		iTween.ScaleTo(PlayerSelectionPopup.gameObject, iTween.Hash("x", 0, "y", 0, "z", 0,"islocal",true, "time", 0.01f, "easetype", iTween.EaseType.easeInOutSine));
		// Buttons return to local y -434, the Next button to local x 691 and the specification
		// rows to local x -714, using the same delays as when showing.
		iTween.MoveTo(Tween_SelectVehicle1Button.gameObject, iTween.Hash("position", new Vector3(0,-434,0),"islocal",true, "delay", 0.1f,"easetype", iTween.EaseType.easeInOutElastic, "time", 0.2f));
		iTween.MoveTo(Tween_SelectVehicle2Button.gameObject, iTween.Hash("position", new Vector3(0,-434,0),"islocal",true, "delay", 0.3f,"easetype", iTween.EaseType.easeInOutElastic, "time", 0.2f));
		iTween.MoveTo(Tween_SelectVehicle3Button.gameObject, iTween.Hash("position", new Vector3(0,-434,0),"islocal",true, "delay", 0.5f,"easetype", iTween.EaseType.easeInOutElastic, "time", 0.2f));
		iTween.MoveTo(Tween_SelectVehicle4Button.gameObject, iTween.Hash("position", new Vector3(0,-434,0),"islocal",true, "delay", 0.7f,"easetype", iTween.EaseType.easeInOutElastic, "time", 0.2f));
		iTween.MoveTo(Tween_SelectVehicle5Button.gameObject, iTween.Hash("position", new Vector3(0,-434,0),"islocal",true, "delay", 0.9f,"easetype", iTween.EaseType.easeInOutElastic, "time", 0.2f));
		iTween.MoveTo(Tween_SelectVehicle6Button.gameObject, iTween.Hash("position", new Vector3(0,-434,0),"islocal",true, "delay", 1.1f,"easetype", iTween.EaseType.easeInOutElastic, "time", 0.2f));
		iTween.MoveTo(Tween_NextButton.gameObject, iTween.Hash("position", new Vector3(691,0,0),"islocal",true, "delay", 1.3f,"easetype", iTween.EaseType.easeInOutSine, "time", 0.3f));
		iTween.MoveTo(TweenSpecification_Speed, iTween.Hash("position", new Vector3(-714,0,0),"islocal",true, "delay", 0.1f,"easetype", iTween.EaseType.easeInOutElastic, "time", 0.2f));
		iTween.MoveTo(TweenSpecification_Grip, iTween.Hash("position", new Vector3(-714,0,0),"islocal",true, "delay", 0.3f,"easetype", iTween.EaseType.easeInOutElastic, "time", 0.2f));
		iTween.MoveTo(TweenSpecification_Stability, iTween.Hash("position", new Vector3(-714,0,0),"islocal",true, "delay", 0.5f,"easetype", iTween.EaseType.easeInOutElastic, "time", 0.2f));
		iTween.MoveTo(TweenSpecification_Tilt.gameObject, iTween.Hash("position", new Vector3(-714,0,0),"islocal",true, "delay", 0.7f,"easetype", iTween.EaseType.easeInOutElastic, "time", 0.2f));
	}

	/// <summary>
	/// Refreshes the price label and bars, highlights only this vehicle's button and name, saves it
	/// as the current vehicle and replaces the preview. The index must be valid for mVehicles,
	/// mSelectVehicleButtons, mVehicleNames and mVehiclePrices, and below six for the specification
	/// arrays.
	/// </summary>
	public void InstantiateVehicle(int mVehicleIndex){
		currentPlayerIndex = mVehicleIndex;
		CheckVehicleLocks(mVehicleIndex);
		
		// Every button and name is reset first so that exactly one stays highlighted;
		// mVehicleNames needs at least as many entries as mSelectVehicleButtons.
		for(int i = 0; i<mSelectVehicleButtons.Length; i++){
			mSelectVehicleButtons[i].GetComponent<RawImage>().texture = mNormalButonTexture;
			mVehicleNames[i].SetActive(false);
		}
		mSelectVehicleButtons[mVehicleIndex].GetComponent<RawImage>().texture = mHighlightButtonTexture;
		mVehicleNames[mVehicleIndex].SetActive(true);
		
		if(mInstantiatedVehicle != null)
			Destroy(mInstantiatedVehicle);
		
		GameData.SetCurrentVehicle(mVehicleIndex);
		// The new instance spawns at the anchor's position, and the next two lines copy the
		// anchor's rotation and local scale onto it.
		mInstantiatedVehicle = Instantiate(mVehicles[mVehicleIndex],mVehicleInstantiatePoint.transform.position, Quaternion.identity);
		mInstantiatedVehicle.transform.rotation = mVehicleInstantiatePoint.transform.rotation;
		mInstantiatedVehicle.transform.localScale = mVehicleInstantiatePoint.transform.localScale;
	}
	/// <summary>
	/// A non-zero stored lock, which OnNext also treats as owned, shows "Next" and hides the coin
	/// icon. Otherwise the price shows with the coin icon. After that, all four bars are cleared
	/// and refilled.
	/// </summary>
	public void CheckVehicleLocks(int player){
		if(GameData.GetPlayerLock(player) != 0){
			mNextText.text = "Next";
			// Once the vehicle is owned, its in-memory price becomes 0, so both the compare in
			// OnNext and the deduction in OnPurchase see 0 for it.
			mVehiclePrices[player] = 0;
			mNext_CoinLogo.SetActive(false);
		}else{
			mNextText.text = ""+(mVehiclePrices[player]);
			mNext_CoinLogo.SetActive(true); 
		}
		mVehicleSpecificationValues[0].GetComponent<Image>().fillAmount = 0;
		mVehicleSpecificationValues[1].GetComponent<Image>().fillAmount = 0;
		mVehicleSpecificationValues[2].GetComponent<Image>().fillAmount = 0;
		mVehicleSpecificationValues[3].GetComponent<Image>().fillAmount = 0;
		StartCoroutine(FillSpecification(player));
	}
	/// <summary>
	/// Sets all four bars and ends on its first step, so the values are already in place when
	/// StartCoroutine returns. For example, vehicle 2 gets speed 0.5, grip 0.5, stability 0.76 and
	/// tilt 0.87.
	/// </summary>
	IEnumerator FillSpecification(int player){
		mVehicleSpecificationValues[0].GetComponent<Image>().fillAmount = Specification_SpeedValues[player];
		mVehicleSpecificationValues[1].GetComponent<Image>().fillAmount = Specification_GripValues[player];
		mVehicleSpecificationValues[2].GetComponent<Image>().fillAmount = Specification_StabilityValues[player];
		mVehicleSpecificationValues[3].GetComponent<Image>().fillAmount = Specification_TiltValues[player];
		yield break;	
	}

	/// <summary>
	/// For a locked vehicle (stored lock 0) priced at 500: with 700 coins it buys the vehicle and
	/// leaves 200; with 300 coins it starts the unlock-all purchase instead. For an owned vehicle
	/// it shows an ad and then loads the level.
	/// </summary>
	public void OnNext(){
		if(GameData.GetPlayerLock(currentPlayerIndex) == 0){
			if(mVehiclePrices[currentPlayerIndex] <= GameData.GetTotalCoins()){
				OnPurchase();
			}else if(mVehiclePrices[currentPlayerIndex] > GameData.GetTotalCoins()){
				PurchaseManager.agent.BuyUnlockAllVehicles();
			}
		}else{
			UnityAdsManager.mInstance.ShowUnityAd();
			GameMenu.agent.OnLoadLevel();
		}
	}
	/// <summary>
	/// Takes the price from the coins and records the lock for this index, then refreshes the label
	/// and bars so they reflect the new lock value.
	/// </summary>
	public void OnPurchase(){
		GameData.SetTotalCoins(GameData.GetTotalCoins() - mVehiclePrices[currentPlayerIndex]);
		GameData.SetPlayerLock(currentPlayerIndex);
		UpdatePostPurchaseAttributes();
	}
	public void UpdatePostPurchaseAttributes(){
		CheckVehicleLocks(currentPlayerIndex);
	}
}
