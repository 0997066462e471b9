/*
 * Singleton that shows or hides sale badges for the premium item. ApplySale writes the discount
 * percentage to every sale text, turns the badges on and fills the price labels from
 * MasterControl, while a zero discount turns the badges off.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaleManagement : MonoBehaviour
{
    public static SaleManagement Instance;

    [SerializeField]
    private GameObject[] salePremiumObjs;

    [SerializeField]
    private Text[] salePremiumTexts;

    [SerializeField]
    private Text premiumPriceText;

    [SerializeField]
    private Text premiumOriginalPriceText;

    [SerializeField]
    private GameObject premiumPriceObj;
    void Start()
    {
        Instance = this;
    }

    void DelayStart()
    {
        decimal originalPrice = MasterControl.Instance.GetItemPrice(4);

        decimal salePrice = MasterControl.Instance.GetItemPrice(3);

        Debug.Log(originalPrice + " " + salePrice);
        Debug.Log(originalPrice + " " + salePrice + " " + originalPrice / salePrice);
    }

    public void ApplySale(int discount)
    {
        // Any exception, such as a failing price lookup, is only logged, so labels set before it
        // keep their new values and the rest stay unchanged.
        try
        {
            if(discount == 0)
            {
                for (int i = 0; i < salePremiumObjs.Length; i++)
                {
                    salePremiumObjs[i].SetActive(false);
                }
                premiumPriceObj.SetActive(false);
                return;
            }    
            // For a discount of 30, every sale text reads "30%".
            string discountText = discount + "%";
            for (int i = 0; i < salePremiumTexts.Length; i++)
            {
                salePremiumTexts[i].text = discountText;
            }
            for (int i = 0; i < salePremiumObjs.Length; i++)
            {
                salePremiumObjs[i].SetActive(true);
            }
            premiumPriceObj.SetActive(false);
            // Item 3's price fills the current-price label and item 4's price fills the
            // original-price label.
            premiumPriceText.text = MasterControl.Instance.GetPrice(3);
            premiumOriginalPriceText.text = MasterControl.Instance.GetPrice(4);

        }
        catch (System.Exception e)
        {
            Debug.Log(e.ToString());
        }
    }
}
