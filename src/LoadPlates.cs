/*
 * Lists the player's purchased number plates as a horizontal strip of items and handles selling
 * the selected one. reloadPlates reads the stored list, rebuilds the items under this transform
 * and centres the draggable camera on the grid's selection. SellPlate looks up the selection in
 * the stored list and opens a confirm dialog whose buttons call OnSellYes or OnSellNo on this
 * object by name. OnSellYes credits the sale, persists the shortened list and reloads the scene,
 * while OnSellNo rebuilds the strip; plateToSell carries the chosen plate from SellPlate to
 * OnSellYes.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadPlates : MonoBehaviour {
    public UIDraggableCamera draggableCamera;
    public UIGridSelected grid;
    public UIGridPaging paging;
    public PlateData.PlateType currentPlateType;

    /// <summary>
    /// Sets the strip's spacing: items start at y = yOffset and x = 0 and step by xOffset, so with
    /// 0.8 the first three sit at x 0, 0.8 and 1.6.
    /// </summary>
    public float yOffset = -0.28f;

    public float xOffset = 0.8f;

    /// <summary>
    /// Storage key passed to NumberPlateSystem to read and write the purchased list.
    /// </summary>
    public string PurchasedPlatesKey = "PurchasedPlates";

    List<PlateData> purchasedPlates;
    public GameObject message;

    /// <summary>
    /// Percentage taken off a plate's price when it is sold; SellPlate shows the arithmetic.
    /// </summary>
    public int sellPercentage = 20;

    PlateData plateToSell;
    private PlateData plateToDelete;
    
    void Awake()
    {
        reloadPlates();
    }

    void reloadPlates()
    {
        // Cleared first, so the null check below always reloads the list from storage.
        purchasedPlates = null;

        if (purchasedPlates == null)
        {
            purchasedPlates = NumberPlateSystem.getPurchasedPlates(PurchasedPlatesKey);
        }

        if (Manager.Instance != null && !Manager.Instance.Release)
            Debug.Log("Purchased: " + purchasedPlates);

        GameObject platePrefab = (GameObject)Resources.Load("plateItem", typeof(GameObject));

        PlateListData plateData = (PlateListData)Resources.Load ("platesList", typeof(PlateListData));

        Vector3 colectionOffset = Vector3.zero;
        colectionOffset.y = yOffset;

        // Items from an earlier load go first, so each plate is listed once.
        while (transform.childCount > 0)
            DestroyImmediate(transform.GetChild(0).gameObject);

        for (int index = 0; index < purchasedPlates.Count; index++)
        {
            PlateData data = purchasedPlates[index];

            GameObject plate = (GameObject)Instantiate(platePrefab);

            plate.transform.parent = transform;                
            plate.transform.localPosition = colectionOffset;
            
            UIDragCamera drag = plate.GetComponent<UIDragCamera>();
            drag.draggableCamera = draggableCamera;

            PlateInformations info = plate.GetComponent<PlateInformations>();
            // Each item receives its index in purchasedPlates and the plate data it displays.
            info.plateindex = index;
            info.plateModel = data.model;
            info.setPlateData(data);
            
            colectionOffset.x += xOffset;
        }

        // Asks the grid on the camera to restore its selection before the camera is moved to it.
        draggableCamera.GetComponent<UIGridSelected>().LoadSelected();
        
        // With no plates, the empty-state message is shown and the camera is not moved; otherwise
        // the message is hidden.
        if (purchasedPlates.Count == 0)
        {
            if (message != null)
                this.message.SetActiveRecursively(true);                   
            return;
        }
        else if (message != null)
        {
            this.message.SetActiveRecursively(false);
        }

        // Centres the view camera on the selected plate's x; with plates there is a selection.
        Vector3 clonePos = draggableCamera.transform.localPosition;
        clonePos.x = grid.Selected.transform.localPosition.x;
        draggableCamera.transform.localPosition = clonePos;
    }

    void OnSelectItem(GameObject selectedPlate)
    {
   
        // Neither message requires a receiver. NumberPlate handles UpdatePlate by re-reading the
        // stored code and number.
        selectedPlate.SendMessage("UpdatePlate", SendMessageOptions.DontRequireReceiver);
        selectedPlate.SendMessage("SetPlateCodeInPrefs", SendMessageOptions.DontRequireReceiver);
    }

    public void SellPlate()
    {
        // The selected grid item may be null or may lack PlateInformations, and in either case
        // data stays null.
        GameObject gameObj = grid.Selected;

        PlateInformations info = null;

        if (null != gameObj)
        {
            info = gameObj.GetComponent<PlateInformations>();
        }

        PlateData data = null;
        PlateData foundPlate = null;

        if (info)
        {
            data = info.getPlateData();
        }

        if (purchasedPlates == null)
        {
            purchasedPlates = NumberPlateSystem.getPurchasedPlates(PurchasedPlatesKey);
        }

        // Matches by unique code rather than by reference, so the stored list's own instance is
        // the one later removed.
        foreach (PlateData plate in purchasedPlates)
        {
            if (plate.getUniqueCode() == data.getUniqueCode())
            {
                foundPlate = plate;
                break;
            }
        }

        GUIManager gui = FindObjectOfType(typeof(GUIManager)) as GUIManager;

        if (foundPlate != null)
        {
            this.plateToSell = foundPlate;

            // Integer arithmetic truncates the deduction: a price of 1000 at 20% deducts 200 and
            // sells for 800, while a price of 99 deducts 19 (1980 / 100) and sells for 80.
            int sellAmmort = plateToSell.price * sellPercentage / 100;
            int sellPrice = plateToSell.price - sellAmmort;

            // The dialog buttons send OnSellYes or OnSellNo back to this gameObject.
            gui.ShowMessageTwoButtons(gameObject, "Sell Plate", "Yes", "No", "OnSellYes", "OnSellNo", "price is " + sellPrice);
        }
        else
        {
            gui.ShowOKMessage(gameObject, "No plate to sell", "Ok", "OnSellNo", "Please buy plate");
        }
    }

    void OnSellYes()
    {
        // Needs SellPlate to have found a plate first; otherwise nothing happens.
        if (plateToSell == null)
        {
            return;
        }

        // Uses the same price formula as SellPlate, recomputed from the stored plate.
        int sellAmmort = plateToSell.price * sellPercentage / 100;
        int sellPrice = plateToSell.price - sellAmmort;

        int money = PlayerPrefsWrapper.GetInt("Money", 0);
        money += sellPrice;
        PlayerPrefsWrapper.SetInt("Money", money);

        // Clears the stored model, code and number of the currently applied plate.
        PlayerPrefsWrapper.SetString("plate_model", string.Empty);
        PlayerPrefsWrapper.SetString("PlateCode", string.Empty);
        PlayerPrefsWrapper.SetString("PlateNumber", string.Empty);

        purchasedPlates.Remove(plateToSell);

        // Writes the shortened list back before saving prefs, then logs the sale.
        NumberPlateSystem.setPurchasedPlates(PurchasedPlatesKey, purchasedPlates);

        PlayerPrefsWrapper.Save();

        Dictionary<string, string> myDictionary = new Dictionary<string, string>();
        myDictionary.Add("Code", plateToSell.code);
        myDictionary.Add("Number", plateToSell.number);
        myDictionary.Add("Model", plateToSell.model);
        myDictionary.Add("Price", plateToSell.price.ToString());

        Prime31.FlurryAnalytics.logEvent("Sold Plate", myDictionary);
        AppEngineUtility.logEvent("Sold Plate Code=" + plateToSell.code + 
                                                      ", Sold Plate Number=" + plateToSell.number + 
                                                      ", Sold Plate Model=" + plateToSell.model + 
                                                      ", Sold Plate price=" + plateToSell.price.ToString());
    
        // Reloads the current scene so every view reflects the sale.
        Application.LoadLevel(Application.loadedLevel);
    }

    void OnSellNo()
    {
        // Cancelling rebuilds the strip from storage.
        reloadPlates();
    }
}
