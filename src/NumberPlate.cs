/*
 * Shows the stored plate code and number on two labels, finding the labels by child name when they
 * are not assigned. It runs on start and whenever UpdatePlate is sent, as LoadPlates does on
 * selection.
 */
using UnityEngine;

public class NumberPlate : MonoBehaviour {
    public UILabel code;
    public UILabel number;
    public int numberWeight;
    public float finalPrice;

    void Start()
    {
        if (code == null)
        {
            code = transform.FindChild("Label(code)").gameObject.GetComponent<UILabel>();
        }

        if (number == null)
        {
            number = transform.FindChild("Label(number)").gameObject.GetComponent<UILabel>();
        }
        UpdatePlate();
    }


    void UpdatePlate()
    {
        // Returns when either label is missing.
        if (code == null || number == null)
        {
            return;
        }

        // When nothing is stored, the defaults apply: code "XX" and number 12345.
        code.text = PlayerPrefsWrapper.GetString("PlateCode", "XX");
        number.text = PlayerPrefsWrapper.GetInt("PlateNumber", 12345).ToString();
    }
}
