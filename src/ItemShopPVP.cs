/*
 * Represents one slot of the PVP shop: SetItemShop fills it from an item id, price, sold-out flag
 * and slot index, and BuyItem spends GameStatic.PVPCoin to grant that item. The id selects both
 * the quantity label from valueArr and the grant in BuyItem, so the two must agree. Ids 0–6 add
 * one hero soul, ids 7–24 add seeds in amounts from 10 to 3000, and ids 25–28 add potions. A
 * purchase marks the slot sold out, both locally and in DialogShopPVP.arrOutOf at the slot index.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class ItemShopPVP : MonoBehaviour
{
    public Image _avatar;
    public Text _valueTxt;
    public Image _outOfStock;
    public Image _bgItem;
    public Text priceTxt;
    public Sprite[] avatarItem;
    public Sprite[] bgItem;
    private int _price;
    private int _id;
    private int _isOutOf;
    private int _index;
    public DialogShopPVP _shopPVP;
    /// <summary>
    /// Quantity label per item id, e.g. id 13 → "x100", which matches the 100 seeds BuyItem adds
    /// for that id; it has 29 entries, one per id from 0 to 28.
    /// </summary>
    int[] valueArr = { 1, 1, 1, 1, 1, 1, 1, 10, 10, 10, 30, 30, 30, 100, 100, 100, 300, 300, 300, 1000, 1000, 1000, 3000, 3000, 3000, 20, 40, 200, 500 };

    /// <summary>
    /// id must be 0–28 and also a valid index into avatarItem. isOutOf 0 means available; any other
    /// value shows the sold-out overlay and makes BuyItem do nothing but play the click sound.
    /// </summary>
    public void SetItemShop(int id, int price, int isOutOf, int index)
    {
        _price = price;
        _id = id;
        _isOutOf = isOutOf;
        _index = index;
        if (isOutOf == 0)
            _outOfStock.gameObject.SetActive(false);
        else
            _outOfStock.gameObject.SetActive(true);
        _valueTxt.text = "x" + valueArr[id] + "";
        _avatar.sprite = avatarItem[id];
        // The background is picked at random on each call, so it can change whenever the slot is
        // refilled.
        _bgItem.sprite = bgItem[UnityEngine.Random.Range(0, bgItem.Length)];
        priceTxt.text = price + "";
    }
    public void BuyItem()
    {
        SoundManager.Play("ButtonClickSFX");
        if (_isOutOf == 0)
        {
            if (GameStatic.PVPCoin >= _price)
            {
                GameStatic.PVPCoin -= _price;
                // Hero ids map to HeroPrefs out of order, e.g. id 1 → HeroPrefs[2] and id 4 →
                // HeroPrefs[1]. Seed ids cycle through SeedPrefs 2, 1, 0 within each amount, e.g.
                // id 10 adds 30 to SeedPrefs[2] and id 12 adds 30 to SeedPrefs[0].
                switch (_id)
                {
                    case 0:
                        GameStatic.HeroPrefs[0].m_soul++;
                        break;
                    case 1:
                        GameStatic.HeroPrefs[2].m_soul++;
                        break;
                    case 2:
                        GameStatic.HeroPrefs[4].m_soul++;
                        break;
                    case 3:
                        GameStatic.HeroPrefs[5].m_soul++;
                        break;
                    case 4:
                        GameStatic.HeroPrefs[1].m_soul++;
                        break;
                    case 5:
                        GameStatic.HeroPrefs[3].m_soul++;
                        break;
                    case 6:
                        GameStatic.HeroPrefs[6].m_soul++;
                        break;
                    case 7:
                        GameStatic.SeedPrefs[2].seed += 10;
                        break;
                    case 8:
                        GameStatic.SeedPrefs[1].seed += 10;
                        break;
                    case 9:
                        GameStatic.SeedPrefs[0].seed += 10;
                        break;
                    case 10:
                        GameStatic.SeedPrefs[2].seed += 30;
                        break;
                    case 11:
                        GameStatic.SeedPrefs[1].seed += 30;
                        break;
                    case 12:
                        GameStatic.SeedPrefs[0].seed += 30;
                        break;
                    case 13:
                        GameStatic.SeedPrefs[2].seed += 100;
                        break;
                    case 14:
                        GameStatic.SeedPrefs[1].seed += 100;
                        break;
                    case 15:
                        GameStatic.SeedPrefs[0].seed += 100;
                        break;
                    case 16:
                        GameStatic.SeedPrefs[2].seed += 300;
                        break;
                    case 17:
                        GameStatic.SeedPrefs[1].seed += 300;
                        break;
                    case 18:
                        GameStatic.SeedPrefs[0].seed += 300;
                        break;
                    case 19:
                        GameStatic.SeedPrefs[2].seed += 1000;
                        break;
                    case 20:
                        GameStatic.SeedPrefs[1].seed += 1000;
                        break;
                    case 21:
                        GameStatic.SeedPrefs[0].seed += 1000;
                        break;
                    case 22:
                        GameStatic.SeedPrefs[2].seed += 3000;
                        break;
                    case 23:
                        GameStatic.SeedPrefs[1].seed += 3000;
                        break;
                    case 24:
                        GameStatic.SeedPrefs[0].seed += 3000;
                        break;
                    case 25:
                        GameStatic.Potion += 20;
                        break;
                    case 26:
                        GameStatic.Potion += 40;
                        break;
                    case 27:
                        GameStatic.Potion += 200;
                        break;
                    case 28:
                        GameStatic.Potion += 500;
                        break;
                }
                // The sold-out state is recorded in the shared static array at the slot index as
                // well as in _isOutOf, and the overlay is updated at once.
                DialogShopPVP.arrOutOf[_index] = 1;
                _isOutOf = 1;
                _outOfStock.gameObject.SetActive(true);
            }
            else
            {
                // Reached when PVPCoin is below the price; no coins are taken and nothing is
                // granted.
                SoundManager.Play("ErrorSFX");
                Utils.ShowToast("Not enough diamond!", 480, 50);
            }
        }
    }
}
