/*
 * Holds the vehicle showroom state shared with MainMenu. OnStart counts the cars under
 * vehicleList, sets the browsing range and spaces the cars along x; later calls move
 * currentPlayer, show just that car and refresh its texts. Ownership lives in PlayerPrefs: a car
 * is owned when the key "_AlreadyBuyPlayer" plus its index exists, car 0 is seeded on first start,
 * and Buy_bttn spends "Coin" to create the key. MainMenu.Update reads moveTarget, CameraTarget,
 * TargetPosition and CameraMoveSpeed to glide the camera.
 */
using UnityEngine;
using System;
using UnityEngine.UI;


[Serializable]
public class vehicleSelection {
	public enum vehicleSelectionType{HideUnhide,ModelOnOff}
	public vehicleSelectionType _vehicleSelectionType;
	public GameObject vehicleList;
	public GameObject TargetPosition;
	public GameObject cameraRestPositionObj;
	public GameObject CameraTarget;
	public int currentPlayer=0;
	public int maxPlayerNum,minPlayerNum;
	public float TotalPlayer;
	public bool moveTarget;
	public float vehicleDistance;

	public float CameraMoveSpeed;
	public Text carCoinText;

	public Text _carText;
	public Text _typeText;
	public Text _modeText;
	public Text _descText;

	public Sprite onOffSprite;
	public Sprite remoteControllSprite;

	public GameSelect gameSelectObj;
	int minCarsLeftShow;

	public Image DetailsImage;

	public Text _speedText;
	public Text _powerText;
	public Text _priceText;

	public vehicleList[] Info;
	public GameObject BuyGameObj;
	public GameObject DriveGameObj;

	public bool test;

	vehicleSelectionInfoDetailsData Details;
	string carBalance="";
	string carname="";
	string gearType="";
	string driveMode="";
	string desription="";
	int balance=0;
	// Use this for initialization
	public void OnStart (int gamenum, bool all = true) {
	// With all set, every direct child of vehicleList counts as a car; otherwise only the children
	// of group gamenum are counted.
	if (all) {

			TotalPlayer = vehicleList.transform.childCount;
		} else {
			TotalPlayer = vehicleList.transform.GetChild(gamenum).transform.childCount;
		} 

		// This is the highest selectable index; for example, 6 cars give 5.
		maxPlayerNum = (int) TotalPlayer-1;

		// The image and details come from the first car of group gamenum, not from currentPlayer.
		DetailsImage.sprite = vehicleList.transform.GetChild(gamenum).transform.GetChild(0).GetComponent<vehicleSelectionInfoImageData>().TargetImage;

		Details = vehicleList.transform.GetChild(gamenum).transform.GetChild(0).GetComponent<vehicleSelectionInfoDetailsData>();
		setInfoDetils();
		_vehicleSelectionType = vehicleSelectionType.ModelOnOff;
		// This is always 0 here, because the line above sets the type to ModelOnOff.
		minPlayerNum = vehicleSelectionType.ModelOnOff == _vehicleSelectionType ? 0: gamenum;
		minCarsLeftShow = maxPlayerNum - 3;
		// Gives car 0 an ownership key so one car can be driven. Only the key's presence matters
		// to checkLockIcon, not its value.
		if (!PlayerPrefs.HasKey ("_AlreadyBuyPlayer0")) {
			PlayerPrefs.SetInt ("_AlreadyBuyPlayer0", 1);
		}
		for (int i = 0; i < TotalPlayer; i++) {
			// Places the cars at positive multiples of vehicleDistance; updateVehicleDistance uses
			// the same spacing along negative x.
			vehicleList.transform.GetChild(i).transform.localPosition = new Vector3(vehicleDistance * i ,0,0);
		}
	}

	public void setInfoDetils(){

		_carText.text =  Details.Carname;
		_typeText.text = Details.GearType;
		_modeText.text = Details.DriveMode;
		_descText.text = Details.Desription;

	}

	public void setVehicleList(){
		for (int i = 0; i < TotalPlayer; i++) {
			vehicleList.transform.GetChild(i).transform.localPosition = TargetPosition.transform.GetChild(i).transform.localPosition;
		}
	}

	public void getVehicleScene(){
		// Snaps only the camera target's x to the current car, keeping its y and z, and shows the
		// saved coin count.
		CameraTarget.transform.position = new Vector3(TargetPosition.transform.GetChild(currentPlayer).transform.position.x,CameraTarget.transform.position.y,CameraTarget.transform.position.z);
		carCoinText.text = PlayerPrefs.GetInt("Coin").ToString();
	}

	public void UpdateVehicleSelectionScreen(bool visible = false){
		for (int i = 0; i < TotalPlayer; i++) {
				// Only the current car can be active, and only when visible is true; passing false
				// hides every car.
				vehicleList.transform.GetChild(i).gameObject.SetActive(currentPlayer == i ? visible : false);
		}
	}

	public bool checkLockIcon(){
		return PlayerPrefs.HasKey ("_AlreadyBuyPlayer" + currentPlayer);
	}

	public void Drive_bttn(){
		PlayerPrefs.SetInt("car",currentPlayer);
	}

	public void Buy_bttn(){
		 carBalance = "";
		 carname = "";
		 gearType = "";
		 driveMode ="";
		 desription ="";
		 balance = 0;

		  // This local variable shadows the field, so the purchase reads the current car's price
		  // and details.
		  vehicleSelectionInfoDetailsData Details = vehicleList.transform.GetChild(currentPlayer).GetComponent<vehicleSelectionInfoDetailsData>();
				
			carBalance = Details.carBalance;
			carname = Details.Carname;
			gearType = Details.GearType;
			driveMode = Details.DriveMode;
			desription = Details.Desription;
			balance = (int)Details.balance;

		// The purchase succeeds when the coins cover the price; for example, 300 coins and a price
		// of 250 create the key and leave 50. Otherwise nothing is saved.
		if (balance <= PlayerPrefs.GetInt("Coin")) {
			PlayerPrefs.SetInt ("_AlreadyBuyPlayer" + currentPlayer, 0);
			int RemaningCoins = PlayerPrefs.GetInt ("Coin") - balance;
			PlayerPrefs.SetInt ("Coin", RemaningCoins);
			carCoinText.text = PlayerPrefs.GetInt ("Coin").ToString ();
		} else {
			carBalance = "no balance";
		}

		// Refreshes the labels from the Details field set in OnStart, then swaps the Drive and Buy
		// buttons to match the new ownership.
		setInfoDetils();
		UpdatecurrentButton();

	}

	public void UpdatecurrentButton(){

		if (checkLockIcon ()==true) {
				DriveGameObj.SetActive(true);
				BuyGameObj.SetActive(false);
		} else {
				DriveGameObj.SetActive(false);
				BuyGameObj.SetActive(true);
		}
	}

	public void Activepack(){
		// Info needs an entry for every index up to maxPlayerNum.
		_speedText.text = Info[currentPlayer].speed;
		_powerText.text = Info[currentPlayer].power;
		_priceText.text = Info[currentPlayer].price;

	}

}
