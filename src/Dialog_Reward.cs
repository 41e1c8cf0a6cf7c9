/*
 * Runs a four-card reward dialog. Each time it is enabled, it slides the panel in, rolls a reward
 * type for each card from the current stage, and builds hidden icons and count labels beside the
 * cards. Clicking one card grants its reward at once and locks all cards. After 0.6 seconds it
 * reveals that card, allows exit and shows the claim-all button. Claim-all spends 200 diamonds to
 * grant and reveal every card not already opened. Granted amounts go straight into GameStatic, and
 * the game is saved when the dialog closes.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Dialog_Reward : MonoBehaviour
{
    [SerializeField] Transform canvas;
    [SerializeField] Image panel;
    [SerializeField] Transform root;
    /// <summary>
    /// Target of the slide. Its x is replaced by the camera's x on each opening, so only the y set
    /// in the inspector lasts.
    /// </summary>
    [SerializeField] Vector2 end;
    [SerializeField] Color color;
    [SerializeField] GameObject btnClaimAll;
    [SerializeField] Button btnCard1;
    [SerializeField] Button btnCard2;
    [SerializeField] Button btnCard3;
    [SerializeField] Button btnCard4;
    [SerializeField] Transform parent;
    [SerializeField] Transform[] cardsTranform;
    [SerializeField] GameObject diamond;
    [SerializeField] GameObject[] props;
    [SerializeField] GameObject[] jewels;
    [SerializeField] GameObject potion;
    [SerializeField] GameObject[] heroSouls;
    [SerializeField] GameObject[] summonSouls;
    [SerializeField] GameObject txtReward;

    Animator _CardAnimator;
    private GameObject[] _rewardObjs;
    private GameObject[] _txtObjs;
    private int _heroSoulID;
    private int _summonSoulID;
    private int _propID;
    private int _jewelID;
    private int _diamondNum;
    private int _propNum;
    private int _jewelNum;
    private int _potionNum;
    private int _summonSoulNum;
    private int _heroSoulNum;
    /// <summary>
    /// Marks which of the five non-hero reward types (0 to 4) already belong to a card, so the draw
    /// in Init never gives a type twice.
    /// </summary>
    private bool[] _slots;
    /// <summary>
    /// Cards opened by their own click; claim-all skips these.
    /// </summary>
    private bool[] _keeps;
    /// <summary>
    /// Reward type code per card: 0 diamond, 1 map item, 2 runes, 3 potion, 4 soldier soul, 5 hero
    /// soul.
    /// </summary>
    private int[] _rewards;
    private GameStruct.CardRerward[] _cardRewards;
    /// <summary>
    /// Turns true only after a card has been revealed; it gates both closing and the claim-all
    /// button.
    /// </summary>
    private bool _canExit;
    /// <summary>
    /// Set by the first successful claim-all, so a later claim-all grants nothing more.
    /// </summary>
    private bool _canClaimAll;
    

    private void OpenDialog()
    {
        end = new Vector2(Camera.main.transform.position.x, end.y);
        root.position = new Vector2(end.x, root.position.y);
        root.gameObject.SetActive(true);
        panel.color = color;
        // From() plays the tween from end to the root's current position, so the root slides in
        // from end's y to where it was placed. The panel then fades to half opacity.
        root.DOMove(end, 0.5f)
            .From()
            .SetEase(Ease.OutBack)
            .OnComplete(() => { panel.DOFade(0.5f, 0.5f); });
    }

    private void CloseDialog()
    {
        // The root slides back to end. The game is saved straight away, before the animations
        // finish, and the dialog object is deactivated only after the fade.
        root.DOMove(end, 0.5f)
            .SetEase(Ease.InBack)
            .OnComplete(() =>
            {
                root.gameObject.SetActive(false);
                root.position = Vector2.zero;
                panel.DOFade(0f, 0.5f).OnComplete(() => { this.gameObject.SetActive(false); });
            });
        DataManager.Instance.SaveGame();
    }

    void OnEnable()
    {
        // Every enabling rebuilds the rewards, so a reopened dialog always offers a fresh draw.
        OpenDialog();
        Init();
    }

    public void OnClickExit()
    {
        if (_canExit)
        {
            CloseDialog();
        }
    }

    /// <summary>
    /// Resets state for a new opening. It must run before any card click, since the click handlers
    /// index the arrays made here.
    /// </summary>
    private void Init()
    {
        _canExit = false;
        _canClaimAll = false;
        btnCard1.interactable = true;
        btnCard2.interactable = true;
        btnCard3.interactable = true;
        btnCard4.interactable = true;
        // The rewards and counts of an earlier opening go before this opening's are made.
        if (_rewardObjs != null)
        {
            for (int i = 0; i < _rewardObjs.Length; i++)
            {
                Destroy(_rewardObjs[i]);
                Destroy(_txtObjs[i]);
            }
        }
        _rewardObjs = new GameObject[4];
        _txtObjs = new GameObject[4];
        _rewards = new int[4] {-1, -1, -1, -1};
        _slots = new bool[5] {false, false, false, false, false};
        _keeps = new bool[4] {false, false, false, false};
        _cardRewards = new GameStruct.CardRerward[4];

        _diamondNum = 5;
        _propNum = 1;
        // Grows by 5% per stage with ±10% noise. At stage 10, 5 × 1.05^10 ≈ 8.14, so the count
        // lands between 7 and 9.
        _jewelNum = Mathf.RoundToInt(5 * Mathf.Pow(1.05f, (int) GameStatic.curStageNum) * Random.Range(0.9f, 1.1f));
        _potionNum = Mathf.RoundToInt(17 * Random.Range(0.8f, 1.2f));
        // The division is integer, so RoundToInt changes nothing: stages 0 to 19 give 1 and stage
        // 45 gives 3.
        _heroSoulNum = Mathf.RoundToInt((int) GameStatic.curStageNum / 20) + 1;
        // At stage 0 this is 9 × 0.9 to 1.1, so 8 to 10 souls.
        _summonSoulNum =
            Mathf.RoundToInt(9 * Mathf.Pow(1.05f, (int) GameStatic.curStageNum) * Random.Range(0.9f, 1.1f));

        // A multiple-of-5 stage whose StagePrefs level is still 0 makes all four cards hero souls.
        // Stage 0 also passes the modulo test.
        if ((int) GameStatic.curStageNum % 5 == 0 && GameStatic.StagePrefs[(int) GameStatic.curStageNum].level == 0)
        {
            for (int i = 0; i < _rewards.Length; i++)
            {
                _rewards[i] = 5;
            }
        }
        else
        {
            int i = 0;
            // Draws four distinct types from 0 to 4, leaving one out; a draw that hits a used slot
            // is simply retried.
            while (i < 4)
            {
                int rand = Random.Range(0, 5);
                if (!_slots[rand])
                {
                    _slots[rand] = true;
                    _rewards[i] = rand;
                    i++;
                }
            }

            // One random card is then turned into a hero soul, replacing the type drawn for it.
            _rewards[Random.Range(0, 4)] = 5;
        }

        // Stage 0 fails this test and gets a random hero.
        if ((int) GameStatic.curStageNum > 0 && (int) GameStatic.curStageNum % 5 == 0)
        {
            int heroCurrentId = (int) GameStatic.curStageNum / 5;
            // Integer division happens before FloorToInt. For example, stage 20 gives
            // heroCurrentId 4, then 4 - (2 + 0) = index 2; stages 5 and 45 come to -1, which wraps
            // round the seven heroes to index 6.
            _heroSoulID = (heroCurrentId + 7 - (2 + Mathf.FloorToInt(heroCurrentId / 9) * (7 + heroCurrentId / 7))) % 7;
        }
        else
        {
            _heroSoulID = Random.Range(0, 7);
        }

        // Each id is shared by every card of its type, so the four hero-soul cards of a milestone
        // stage all name the same hero.
        _summonSoulID = Random.Range(0, 15);
        _propID = Random.Range(0, 6);
        _jewelID = Random.Range(0, 3);


        // Turns each type code into its display name, prefab and amount. The prefab arrays are
        // indexed by the ids just drawn, so they need at least 6 props, 3 jewels, 7 hero souls and
        // 15 summon souls.
        for (int i = 0; i < _rewards.Length; i++)
        {
            switch (_rewards[i])
            {
                case 0:
                    _cardRewards[i] = new GameStruct.CardRerward(0, "Diamond", diamond, _diamondNum);
                    break;
                case 1:
                    _cardRewards[i] = new GameStruct.CardRerward(1, "Map Item", props[_propID], _propNum);
                    break;
                case 2:
                    _cardRewards[i] = new GameStruct.CardRerward(2, "Runes", jewels[_jewelID], _jewelNum);
                    break;
                case 3:
                    _cardRewards[i] = new GameStruct.CardRerward(3, "Skill Potion", potion, _potionNum);
                    break;
                case 4:
                    _cardRewards[i] = new GameStruct.CardRerward(4, "Soldier Soul", summonSouls[_summonSoulID],
                        _summonSoulNum);
                    break;
                case 5:
                    _cardRewards[i] = new GameStruct.CardRerward(5, "Hero Soul", heroSouls[_heroSoulID], _heroSoulNum);
                    break;
            }
        }

        CreateRewarded();
        ActiveClaimAll();
    }

    bool IsInArray(int element, int[] arr)
    {
        for (int i = 0; i < arr.Length; i++)
        {
            if (element == arr[i])
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Init calls this while _canExit is false, so the button starts hidden and appears only after
    /// a reveal.
    /// </summary>
    void ActiveClaimAll()
    {
        if (!_canExit)
        {
            btnClaimAll.SetActive(false);
        }
        else
        {
            btnClaimAll.SetActive(true);
        }
    }

    private void CreateRewarded()
    {
        for (int i = 0; i < _cardRewards.Length; i++)
        {
            // The icon goes 0.25 units above its card, and the label goes 0.5 below with an "x"
            // count. Both stay hidden until that card is revealed.
            _rewardObjs[i] = Instantiate(_cardRewards[i].gameObject);
            _rewardObjs[i].transform.SetParent(parent, false);
            _rewardObjs[i].transform.position = cardsTranform[i].position + (new Vector3(0, 0.25f, 0));
            _rewardObjs[i].transform.localScale = Vector3.one;
            _rewardObjs[i].SetActive(false);

            _txtObjs[i] = Instantiate(txtReward);
            _txtObjs[i].transform.parent = parent;
            _txtObjs[i].transform.position = cardsTranform[i].position - (new Vector3(0, 0.5f, 0));
            _txtObjs[i].transform.localScale = Vector3.one;
            _txtObjs[i].GetComponent<Text>().text = "x" + _cardRewards[i].num;
            _txtObjs[i].SetActive(false);
        }
    }

    /// <summary>
    /// Adds the amount rolled in Init to the GameStatic store for the given type, using the ids
    /// drawn there. A code outside 0 to 5 grants nothing. It runs once per card, so four hero-soul
    /// cards add _heroSoulNum four times.
    /// </summary>
    void SetReward(int typeReward)
    {
        switch (typeReward)
        {
            case 0:
                GameStatic.Diamond = GameStatic.Diamond + _diamondNum;
                break;
            case 1:
                GameStatic.ItemBagPrefs[_propID].Quantity += _propNum;
                break;
            case 2:
                GameStatic.SeedPrefs[_jewelID].seed += _jewelNum;
                break;
            case 3:
                GameStatic.Potion += _potionNum;
                break;
            case 4:
                GameStatic.SoldierPrefs[_summonSoulID].Soul += _summonSoulNum;
                break;
            case 5:
                GameStatic.HeroPrefs[_heroSoulID].Soul += _heroSoulNum;
                break;
        }
    }

    /// <summary>
    /// The reward is granted before the 0.6-second wait. LockClickable then stops every other card
    /// from being clicked, so only one card can be taken singly per opening.
    /// </summary>
    public void OnClickCardOpen(int idxCard)
    {
        if (idxCard == 0)
        {
            _CardAnimator = btnCard1.GetComponent<Animator>();
            SetReward(_rewards[0]);
        }
        else if (idxCard == 1)
        {
            _CardAnimator = btnCard2.GetComponent<Animator>();
            SetReward(_rewards[1]);
        }
        else if (idxCard == 2)
        {
            _CardAnimator = btnCard3.GetComponent<Animator>();
            SetReward(_rewards[2]);
        }
        else if (idxCard == 3)
        {
            _CardAnimator = btnCard4.GetComponent<Animator>();
            SetReward(_rewards[3]);
        }

        _CardAnimator.SetTrigger("open");
        LockClickable();

        // After the open animation, exit is allowed and the card is marked kept so claim-all skips
        // it. Its icon and label appear, a Dialog_View shows this single reward, and
        // ActiveClaimAll now shows the button.
        StartCoroutine(CoroutineUtils.WaitSeconds(0.6f, () =>
        {
            _canExit = true;
            _keeps[idxCard] = true;


            _rewardObjs[idxCard].SetActive(true);
            _txtObjs[idxCard].SetActive(true);

            GameObject dialogView =
                Instantiate(Resources.Load<GameObject>("ui/Dialog_View"));
            dialogView.transform.SetParent(canvas, false);
            dialogView.GetComponent<Dialog_View>().InitReward(_cardRewards[idxCard]);

            ActiveClaimAll();
        }));
    }

    /// <summary>
    /// Needs at least 200 diamonds; with fewer, nothing happens.
    /// </summary>
    public void OnClickClaimAll()
    {
        if (GameStatic.Diamond >= 200)
        {
            GameStatic.Diamond = GameStatic.Diamond - 200;
            if (_canClaimAll == false)
            {
                _canClaimAll = true;
                btnClaimAll.SetActive(false);

                // A kept card leaves its entry at the default value in this array, which is what
                // Dialog_View receives for it.
                GameStruct.CardRerward[] cardRewards = new GameStruct.CardRerward[4];

                for (int i = 0; i < _cardRewards.Length; i++)
                {
                    if (!_keeps[i])
                    {
                        cardRewards[i] = _cardRewards[i];
                        SetReward(_rewards[i]);
                        if (i == 0)
                        {
                            _CardAnimator = btnCard1.GetComponent<Animator>();
                        }
                        else if (i == 1)
                        {
                            _CardAnimator = btnCard2.GetComponent<Animator>();
                        }
                        else if (i == 2)
                        {
                            _CardAnimator = btnCard3.GetComponent<Animator>();
                        }
                        else if (i == 3)
                        {
                            _CardAnimator = btnCard4.GetComponent<Animator>();
                        }

                        _CardAnimator.SetTrigger("open");
                        // Each card is revealed by its own coroutine after 0.6 seconds, the same
                        // delay as a single open.
                        StartCoroutine(WaitToOpen(i));
                    }
                }

                GameObject dialogView =
                    Instantiate(Resources.Load<GameObject>("ui/Dialog_View"));
                dialogView.transform.SetParent(canvas, false);
                dialogView.GetComponent<Dialog_View>().InitReward(cardRewards);
            }
        }
    }

    IEnumerator WaitToOpen(int idxCard)
    {
        yield return new WaitForSeconds(0.6f);
        _rewardObjs[idxCard].SetActive(true);
        _txtObjs[idxCard].SetActive(true);
    }

    /// <summary>
    /// Only Init turns the cards back on, so they stay locked until the dialog is enabled again.
    /// </summary>
    void LockClickable()
    {
        btnCard1.interactable = false;
        btnCard2.interactable = false;
        btnCard3.interactable = false;
        btnCard4.interactable = false;
    }
}
