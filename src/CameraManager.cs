/*
 * Loads the level map, sizes a minimap camera over it, and lets the player drag the main camera
 * sideways within the map while a frame (commView) follows on the minimap. Bag-item and
 * support-skill events each store one pending action. The next press on empty world space (not
 * over UI and not hitting a 3D collider) runs that action at the pressed point, spawning pooled
 * effect objects. Awake must come first: it measures the camera, builds the map and derives the
 * drag bounds. Start then records the reset position, fills the pools and computes the minimap
 * ranges.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class CameraManager : MonoBehaviour
{
    /// <summary>
    /// Only a starting value, since Awake overwrites it from the map's right edge.
    /// </summary>
    private float maxX = 8.5f;
    public Camera mainCamera;
    public Camera viewportCamera;
    public RectTransform commViewRect;
    public Transform commView;

    public Transform miniCenterLeft;
    public Transform miniCenterRight;
    public Transform miniLowerLeft;
    public Transform miniUpperRight;
    [HideInInspector]
    public float miniWidth;
    [HideInInspector]
    public float miniHeight;

    public AnchorMultiResolution anchorMultiResolution;
    public LayerMask targetLayerMask;

    public GameObject poisonPrefab;
    public GameObject speedPrefab;
    public GameObject freezePrefab;
    public GameObject wrathPrefab;
    public GameObject thunderPrefab;

    public bool hasClick;
    public bool hasTouch;
    public bool hasDrag;

    private Tiled2Unity.TiledMap tiledMap;
    private Vector3 m_ResetCamera;

    private RaycastHit2D hit2D;
    private bool isMove = false;
    private Vector3 origin;
    private Vector3 dragOffset;

    /// <summary>
    /// Bounds for the camera's x, chosen so the screen's left and right edges stay inside the map.
    /// </summary>
    private float minX;
    private Vector3 startPos;
    private Vector3 offset;

    private float mainCameraWidth;
    private float mainCameraHeight;

    /// <summary>
    /// Set when a press uses a queued action and cleared on release; while set, that press cannot
    /// drag the camera.
    /// </summary>
    private bool hasItemBag;
    private bool hasItemSupport;
    private Vector3 posItemBagAction;
    private Vector3 posItemSupportAction;
    /// <summary>
    /// Each queue holds at most one action, because both handlers clear the queue before enqueuing.
    /// </summary>
    private Queue<System.Action> queueItemBagAction;
    private Queue<System.Action> queueSupportAction;

    // comm view
    private float miniXMin;
    /// <summary>
    /// Range for the frame's centre x, inset by half the frame width so the frame stays inside the
    /// minimap.
    /// </summary>
    private float miniXMax;
    private Vector2 commViewSize;

    void Awake()
    {
        // map
        mainCameraHeight = 2f * mainCamera.orthographicSize;
        mainCameraWidth = mainCameraHeight * mainCamera.aspect;
        // Must run after the width is known, because CreateMap uses it for the minimap rect and
        // sets tiledMap, which is read below.
        CreateMap();

        // camera
        float minXCam = Mathf.Abs(transform.position.x - anchorMultiResolution.getAnchor(AnchorMultiResolution.ScreenAnchor.CenterLeft).x);
        float maxXCam = Mathf.Abs(transform.position.x - anchorMultiResolution.getAnchor(AnchorMultiResolution.ScreenAnchor.CenterRight).x);
        minX = tiledMap.GetAnchorTiledMap(Tiled2Unity.TiledMap.Anchor_TiledMap.MiddleLeft).x + minXCam;
        maxX = tiledMap.GetAnchorTiledMap(Tiled2Unity.TiledMap.Anchor_TiledMap.MiddleRight).x - maxXCam;
    }

    IEnumerator waitFireSupport()
    {
        // The random delay staggers the shots, and each one lands within 0.75 units of the pressed
        // point.
        yield return new WaitForSeconds(Random.Range(0f, 1.25f));
        Vector2 pos = posItemSupportAction + (Vector3)Random.insideUnitCircle * 0.75f;
        var obj = PoolManager.instance.ReuseObject(GameManager.Instance.supportFire, pos, Quaternion.identity);
        obj.GetComponent<SupportFire>().targetPos = pos;
    }

    void Start()
    {
        m_ResetCamera = transform.position;
        queueItemBagAction = new Queue<System.Action>();
        queueSupportAction = new Queue<System.Action>();

        // Five instances per prefab are created ahead of time, one pool for each bag item
        // OnItemBagAction can spawn.
        PoolManager.instance.CreatePool(poisonPrefab, 5);
        PoolManager.instance.CreatePool(speedPrefab, 5);
        PoolManager.instance.CreatePool(freezePrefab, 5);
        PoolManager.instance.CreatePool(wrathPrefab, 5);
        PoolManager.instance.CreatePool(thunderPrefab, 5);


        // map
        commViewSize = Vector2.Scale(commViewRect.rect.size, commViewRect.lossyScale);
        miniWidth = Mathf.Abs(miniCenterLeft.position.x - miniCenterRight.position.x);
        miniHeight = Mathf.Abs(miniCenterLeft.position.y - miniCenterRight.position.y);
        miniXMin = miniCenterLeft.position.x + commViewSize.x / 2f;
        miniXMax = miniCenterRight.position.x - commViewSize.x / 2f;
        // The frame starts at the left end of its range.
        commView.position = new Vector3(miniXMin, commView.position.y, 0f);
    }

    void OnEnable()
    {
        EventManager.RegisterListener(EventID.Bag.ACTION, OnItemBagAction);
        EventManager.RegisterListener(EventID.Support.SKILL, OnItemSupportAction);

    }

    void OnDisable()
    {
        EventManager.RemoveListener(EventID.Bag.ACTION, OnItemBagAction);
        EventManager.RemoveListener(EventID.Support.SKILL, OnItemSupportAction);
    }

    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            // Presses over UI are ignored entirely, and any drag in progress keeps its state.
            if (PointerUtils.IsPointerOverGameObject())
                return;

            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            RaycastHit hitRay;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // A zero-direction 2D raycast finds a collider on targetLayerMask under the point, if
            // any.
            hit2D = Physics2D.Raycast(pos, Vector2.zero, 10, targetLayerMask);

          
            // A 3D collider hit only marks a touch; it neither drags nor uses an item.
            if (!Physics.Raycast(ray, out hitRay))
            {
                // Queued actions fire only on the press frame, and one press can fire both a bag
                // and a support action.
                if (Input.GetMouseButtonDown(0))
                {
                    lock (queueItemBagAction)
                    {
                        // The position is stored before the action runs because the queued closure
                        // reads posItemBagAction. z is zeroed because ScreenToWorldPoint keeps the
                        // camera's depth.
                        if (queueItemBagAction.Count > 0 && !hasItemBag)
                        {
                            hasTouch = true;
                            hasItemBag = true;
                            posItemBagAction = pos;
                            posItemBagAction.z = 0f;
                            queueItemBagAction.Dequeue()();
                            GameStatic.TrackingDailyUsedItemMap++;
                        }
                    }

                    lock (queueSupportAction)
                    {
                        if (queueSupportAction.Count > 0 && !hasItemSupport)
                        {
                            hasTouch = true;
                            hasItemSupport = true;
                            posItemSupportAction = pos;
                            posItemSupportAction.z = 0f;
                            queueSupportAction.Dequeue()();
                            GameStatic.TrackingDailyUsedSkillMap++;
                        }
                    }
                }

                // After an item is used, the rest of that press cannot drag; the release at the
                // bottom clears both flags.
                if (hasItemBag || hasItemSupport)
                    return;

                dragOffset = pos - Camera.main.transform.position;
                if (isMove == false)
                {
                    isMove = true;
                    origin = pos;
                    startPos = transform.position;
                    if (!hit2D && !UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject()) // kiểm tra khi vào vùng ngoài map, UI, thì sẽ trigger close UI của hệ thống
                        EventManager.TriggerEvent(EventID.CampA.CLOSE_UI, null);
                }
            }
            else
            {
                hasTouch = true;
            }
        }
        else
        {
            // Releasing ends the drag, so the next press records a new origin and startPos.
            isMove = false;
        }

        if (isMove)
        {
            // origin stays fixed while dragOffset follows the finger, so the world point first
            // touched stays under the finger. The clamp keeps the screen edges inside the map.
            Camera.main.transform.position = new Vector3(Mathf.Clamp((origin.x - dragOffset.x), minX, maxX), 0, -10);
            // Camera movement since the drag began, used to tell a drag from a tap.
            offset = transform.position - startPos;
            Vector3 pos = viewportCamera.WorldToViewportPoint(transform.position);
            // Maps the camera's viewport x in the minimap camera onto the minimap. With viewport
            // 0.5, miniWidth 4 and the left marker at -2, x is 0, then it is clamped to
            // miniXMin..miniXMax.
            pos.x = Mathf.Clamp(pos.x * miniWidth + miniCenterLeft.position.x, miniCenterLeft.position.x + commViewSize.x / 2f, miniCenterRight.position.x - commViewSize.x / 2f);
            pos.y = commView.position.y;
            pos.z = 0f;
            commView.position = pos;

            // Movement over 0.1 units counts as a drag; less clears both hasDrag and hasTouch.
            if (offset.magnitude > 0.1f)
            {
                hasDrag = true;
            }
            else
            {
                hasDrag = false;
                hasTouch = false;
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            hasItemBag = false;
            hasItemSupport = false;
        }
    }

    void CreateMap()
    {
        GameObject map;
        // Arena mode always uses one fixed map; otherwise the prefab path comes from the level's
        // mapID.
        if (GameStatic.isArenaMode)
        {
            map = Resources.Load<GameObject>("_mapArena/map_cd_01_001");
        }
        else
        {
            map = Resources.Load<GameObject>("map/" + GameManager.Instance.levelItemBase.mapID);
        }
        var obj = Object.Instantiate(map);
        // Places the map's origin at the screen's top-left anchor.
        obj.transform.position = anchorMultiResolution.getAnchor(AnchorMultiResolution.ScreenAnchor.TopLeft);
        tiledMap = obj.GetComponent<Tiled2Unity.TiledMap>();

        //mapObject
        GameManager.Instance.mapObject = obj.GetComponent<MapObjects>();

        // create viewport camera
        float viewPortHeight = 1f / (tiledMap.MapWidthInPixels / 100f / mainCameraWidth);
        viewportCamera.rect = new Rect(0f, 1f-viewPortHeight, 1f, 1f);
        Vector3 posMap = tiledMap.GetAnchorTiledMap(Tiled2Unity.TiledMap.Anchor_TiledMap.MiddleCenter);
        posMap.z = -10f;
        viewportCamera.transform.position = posMap;

        // active polyNav2D
        GameManager.Instance.mapObject.polyNav2D.SetActive(true);
    }

    /// <summary>
    /// Expects a dictionary with "int" (item type) and "action" (an Action); null data cancels any
    /// pending item.
    /// </summary>
    void OnItemBagAction(EventParam param)
    {
        if (param.data != null)
        {
            Dictionary<string, object> data = (Dictionary<string, object>)param.data;
            int itemType = (int)data["int"];
            System.Action itemSkill = (System.Action)data["action"];

            // Clearing first means only the most recent selection stays pending.
            queueItemBagAction.Clear();
            queueItemBagAction.Enqueue(() =>
            {
                if (itemSkill != null)
                {
                    itemSkill();
                }
                // itemSkill runs before the switch. Types 1 to 5 pick a prefab, and any other
                // value only runs itemSkill.
                switch (itemType)
                {
                    case 5:
                        PoolManager.instance.ReuseObject(poisonPrefab, posItemBagAction, Quaternion.identity);
                        break;
                    case 1:
                        PoolManager.instance.ReuseObject(speedPrefab, posItemBagAction, Quaternion.identity);
                        break;
                    case 2:
                        PoolManager.instance.ReuseObject(freezePrefab, posItemBagAction, Quaternion.identity);
                        break;
                    case 3:
                        PoolManager.instance.ReuseObject(wrathPrefab, posItemBagAction, Quaternion.identity);
                        break;
                    case 4:
                        PoolManager.instance.ReuseObject(thunderPrefab, posItemBagAction, Quaternion.identity);
                        break;
                }
            });
        }
        else
        {
            queueItemBagAction.Clear();
        }

    }

    /// <summary>
    /// Same flow as OnItemBagAction, but the action takes an int, and the case chosen fixes the
    /// value passed: 95, 80, 75 or 110.
    /// </summary>
    void OnItemSupportAction(EventParam param)
    {
        if (param.data != null)
        {

            Dictionary<string, object> data = (Dictionary<string, object>)param.data;
            int itemType = (int)data["int"];
            System.Action<int> itemSkill = (System.Action<int>)data["action"];
            queueSupportAction.Clear();
            queueSupportAction.Enqueue(() =>
            {
                switch (itemType)
                {
                    case 0: // fire
                        if (itemSkill != null)
                        {
                            itemSkill(95);
                        }
                        // Starts eight independent coroutines, each waiting its own random delay
                        // before spawning one fire.
                        for (int i=0; i<8; i++)
                        {
                            StartCoroutine(waitFireSupport());
                        }
                        break;

                    case 1: // hp
                        if (itemSkill != null)
                        {
                            itemSkill(80);
                        }
                        PoolManager.instance.ReuseObject(GameManager.Instance.supportHp, posItemSupportAction, Quaternion.identity);
                        break;
                    case 2: // mist
                        if (itemSkill != null)
                        {
                            itemSkill(75);
                        }
                        PoolManager.instance.ReuseObject(GameManager.Instance.supportMist, posItemSupportAction, Quaternion.identity);
                        break;
                    case 3: // tower
                        if (itemSkill != null)
                        {
                            itemSkill(110);
                        }
                        PoolManager.instance.ReuseObject(GameManager.Instance.supportTower, posItemSupportAction, Quaternion.identity);
                        break;
                }
            });
        }
        else
        {
            queueSupportAction.Clear();
        }

    }

    /// <summary>
    /// Tweens back to the position recorded in Start at 20 units per second measured on x, so 10
    /// units of distance takes 0.5 s.
    /// </summary>
    public void ResetCamera()
    {
        float distance = Mathf.Abs(transform.position.x - m_ResetCamera.x);
        transform.DOMove(m_ResetCamera, distance / 20f).SetEase(Ease.Linear);
    }


}
