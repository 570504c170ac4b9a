/*
 * Builds the product store screen. Start loads the product definitions, and for each Products
 * entry it instantiates a cell under ProducUIParent and binds the matching ProductInfo to the
 * cell's ProductUI. It then hooks the cell's coin and diamond buttons to purchase methods that
 * look the product up by id.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProductsPurchaseHandler : MonoBehaviour
{

    [HideInInspector]
    public ProductInfo[] ProductsGPSettings;
    public ProductDisplay[] Products;
    public GameObject ProducUIParent;
    public GameObject ProductUICell;

	// Use this for initialization
	void Start () {
        ProductsGPSettings = MASHGameplaySettings.getProducts();
        for (int i = 0; i < Products.Length;i++ )
        {
            GameObject prefabInstance = GameObject.Instantiate(ProductUICell) as GameObject;
            prefabInstance.transform.parent = ProducUIParent.transform;

            // The id is used here as an array index, while the purchase methods match on the
            // ProductId field. The two agree only if each entry sits at the index equal to its id.
            ProductInfo Info = ProductsGPSettings[Products[i].ProductId];
         
            Info.Product = prefabInstance.GetComponent<ProductUI>();
            Info.Init();

            // Info is declared inside the loop, so each lambda captures its own iteration's
            // product.
            Info.Product.CoinPurchaseButton.onClick.AddListener(() => PurchaseProductWithCoinsWithProductId( Info.ProductId));
            Info.Product.DiamondPurchaseButton.onClick.AddListener(() => PurchaseProductWithDiamondsWithProductId(Info.ProductId));

            Info.Product.Icon.sprite = Products[i].Icon;

        }
	}

    public void PurchaseProductWithCoinsWithProductId(int ind)
    {
        for (int i = 0; i < ProductsGPSettings.Length; i++)
        {
            if (ind == ProductsGPSettings[i].ProductId)
            {

                ProductsGPSettings[i].TryPurchaseWithCoins();
            }
        }
    }

    public void PurchaseProductWithDiamondsWithProductId(int ind)
    {
        for (int i = 0; i < ProductsGPSettings.Length; i++)
        {
            if (ind == ProductsGPSettings[i].ProductId)
            {
                ProductsGPSettings[i].TryPurchaseWithDiamonds();
            }
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}
