/*
 * Rebuilds the PVP shop rows each time the dialog is enabled, from ten item ids drawn from fixed
 * index bands of priceItem. Chosen ids, prices and out-of flags live in static lists, so the same
 * stock comes back on every reopen until GameStatic.isRefresh is 1 or the lists are empty.
 * RefreshItem pays 20 diamonds to force a new roll.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DialogShopPVP : MonoBehaviour
{
    public GameObject pvpDialog;
    public GameObject ShopItem;
    public Transform _contentPos;
    public Text moneyPVPTxt;
    public static List<int> arrItemShop = new List<int>();
    public static List<int> arrPriceItemShop = new List<int>();
    public static List<int> arrOutOf = new List<int>();
    /// <summary>
    /// Base prices, indexed by item id.
    /// </summary>
    private int[] priceItem =
    {
        40,
        60,
        75,
        90,
        95,
        100,
        200,

        5,
        5,
        6,
        13,
        13,
        15,

        45,
        45,
        55,
        130,
        130,
        160,

        450,
        450,
        500,
        1300,
        1300,
        1500,

        5,
        8,
        45,
        100
    };

    void OnEnable(){
        MakeShopWithItem();
    }

    void MakeShopWithItem(){
        foreach(Transform child in _contentPos){
            // Old rows are removed first because this runs on every enable.
            Destroy(child.gameObject);
        }

        if(GameStatic.isRefresh == 1 || arrItemShop.Count == 0){
            arrItemShop.Clear();
            arrPriceItemShop.Clear();
            arrOutOf.Clear();

            // Int Random.Range excludes its upper bound, so the first two slots get ids 0 to 6,
            // the third 7 to 9, and so on. Only the first two slots can hold the same id.
            arrItemShop.Add(Random.Range(0,7));
            arrItemShop.Add(Random.Range(0,7));
            arrItemShop.Add(Random.Range(7,10));
            arrItemShop.Add(Random.Range(10,13));
            arrItemShop.Add(Random.Range(13,16));
            arrItemShop.Add(Random.Range(16,19));
            arrItemShop.Add(Random.Range(19,22));
            arrItemShop.Add(Random.Range(22,25));
            arrItemShop.Add(Random.Range(25,27));
            arrItemShop.Add(Random.Range(27,29));

            for(int i=0; i<arrItemShop.Count; i++){
                // The price is the base times a factor from 0.8 to 1.2, then truncated: id 6 with
                // base 200 gives 160 to 240.
                arrPriceItemShop.Add((int)(priceItem[arrItemShop[i]]*Random.Range(0.8f, 1.2f)));
                arrOutOf.Add(0);
            }
            GameStatic.isRefresh = 0;
        }

        for(int i=0; i<10; i++){
            GameObject shopItem = Instantiate(ShopItem);
            shopItem.transform.parent = _contentPos;
            shopItem.transform.localScale = Vector3.one;
            shopItem.transform.localPosition = Vector3.zero;
            shopItem.GetComponent<ItemShopPVP>().SetItemShop(arrItemShop[i], arrPriceItemShop[i], arrOutOf[i], i);
        }
    }

    void Update(){
        moneyPVPTxt.text = GameStatic.PVPCoin+"";
    }

    public void RefreshItem(){
        if(GameStatic.Diamond >= 20){
        SoundManager.Play("ButtonClickSFX");
            // Makes MakeShopWithItem roll new stock instead of reusing the static lists.
            GameStatic.isRefresh = 1;
            MakeShopWithItem();
            GameStatic.Diamond = GameStatic.Diamond-20;
        }else{
        SoundManager.Play("ErrorSFX");
        }
    }

    public void CloseDialog(){
        SoundManager.Play("ButtonClickSFX");
        pvpDialog.SetActive(true);
        gameObject.SetActive(false);
    }
}
