/*
 * Drives the building viewer. After a half-second delay the camera glides into its default pose;
 * from then on, mouse or single-touch drags rotate it with decaying inertia while the tilt stays
 * between 25 and 75 degrees. UI buttons route through ButtonClick, which steps currentFloor, opens
 * panoramas or shows apartment details. VisualizeFloor shows the floors up to the current one and
 * asks Apartaments for that floor's list. Panorama turns input off through SetEnabled while it is
 * shown.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Main : MonoBehaviour
{
    public int buildingNum = 1;

    /// <summary>
    /// Panel x positions indexed by opened as 0 or 1; texts gives the matching toggle arrow.
    /// </summary>
    private readonly float[] positions = { 0, -163 };

    private readonly string[] texts = { "<", ">" };

    private bool isEnabled;

    private Vector3 deltaPos;
    /// <summary>
    /// Per-frame drag in pixels is clamped to ±100 horizontally before it drives the spin.
    /// </summary>
    private int maxPower = 100;
    private float currentOffsetX;
    private float currentOffsetY;

    private readonly float rotationSpeedMax = 2.0f;
    private float rotationSpeed;
    private readonly float rotationSpeedMin = 0f;

    public GameObject mainPanel;
    public GameObject[] floors;
    public GameObject apartamentsPanel;
    public Text[] textApartamentsUI;
    public RectTransform apTransform;
    public Text apButtonText;
    private bool opened;

    private int currentFloor;

    public Text floorUI;
    public Text infoUI;
    public GameObject infoPanel;

    private readonly float fadedValue = 0.3f;

    private readonly int maxTouches = 2;

    private readonly float startingSpeed = 3;
    private readonly float startingOffset = 0.1f;


    private bool isStarting;
    private bool isProcessing;

    private Vector3 defaultRotation = new Vector3(25.0f, 0.0f, 0.0f);
    private readonly float minX = 25.0f;
    private readonly float maxX = 75.0f;
    private readonly int floorTop = 8;

    private readonly float maxZoom = 60.0f;
    private readonly float minZoom = 25.0f;

    private readonly float zoomSpeed = 5.0f;
    private Apartaments apartaments;
    private Panorama panorama;

    private float lastTouchDistance;

    /// <summary>
    /// Starts on the top floor index. The components are fetched here, before the coroutine resumes
    /// and calls VisualizeFloor, which needs apartaments.
    /// </summary>
    void Start()
    {
        currentFloor = floors.Length - 1;

        StartCoroutine(StartProcessing());

        mainPanel.SetActive(false);
        infoPanel.SetActive(false);
        apartamentsPanel.SetActive(false);

        apartaments = GetComponent<Apartaments>();
        panorama = GetComponent<Panorama>();

        panorama.Initialize(this);

        this.SetEnabled(true);
    }

    public void SetEnabled(bool flag)
    {
        this.isEnabled = flag;
    }

    /// <summary>
    /// Update does nothing until this sets isProcessing, so the camera holds still for the first
    /// 0.5 s.
    /// </summary>
    IEnumerator StartProcessing()
    {
        yield return new WaitForSeconds(0.5f);
        isStarting = true;
        isProcessing = true;
        VisualizeFloor();
    }

    void Update()
    {
        if (this.isEnabled && isProcessing)
        {
            if (isStarting)
            {
                // A lerp with factor deltaTime × 3 closes a fixed fraction of the remaining gap
                // each frame and never quite reaches the target. The snap below ends the intro
                // once the camera is within 0.1 units.
                transform.position = Vector3.Lerp(transform.position, new Vector3(0, 10.0f, 0), Time.deltaTime * startingSpeed);

                Vector3 currentRotation = transform.eulerAngles;
                currentRotation.x = Mathf.LerpAngle(currentRotation.x, defaultRotation.x, Time.deltaTime * startingSpeed);
                currentRotation.y = Mathf.LerpAngle(currentRotation.y, defaultRotation.y, Time.deltaTime * startingSpeed);
                currentRotation.z = Mathf.LerpAngle(currentRotation.z, defaultRotation.z, Time.deltaTime * startingSpeed);
                transform.eulerAngles = currentRotation;

                if (Vector3.Distance(transform.position, new Vector3(0, 10.0f, 0)) < startingOffset)
                {
                    transform.position = new Vector3(0, 10.0f, 0);
                    transform.eulerAngles = defaultRotation;
                    isStarting = false;

                    mainPanel.SetActive(true);
                }
            }
            else
            {
                // Holding Left Alt skips rotation and the tilt clamp for that frame.
                if (Input.GetKey(KeyCode.LeftAlt))
                {
                    return;
                }

                if (Environment.Current == Environment.EDITOR_STANDALONE)
                {
                    CameraRotate();
                }
                else if (Environment.Current == Environment.ANDROID || Environment.Current == Environment.IPHONE)
                {
                    // With two or more touches the drag is ignored, so multi-touch input does not
                    // rotate the camera.
                    if (Input.touchCount < maxTouches)
                    {
                        CameraRotate();
                    }
                }

                CheckRot();
            }
        }

        // Checked outside the enabled test, so Escape quits even while a panorama is shown.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// deltaPos holds the previous pointer position, and previous minus current gives this frame's
    /// movement, so dragging 30 px left yields +30 around the downward axis. Each drag frame resets
    /// speed to 2. After release, the last offsets keep rotating while speed falls by 2 per second,
    /// stopping after about one second.
    /// </summary>
    private void CameraRotate()
    {
        if (Input.GetMouseButtonDown(0))
        {
            deltaPos = Input.mousePosition;
        }

        if (Input.GetMouseButton(0))
        {
            deltaPos -= Input.mousePosition;

            currentOffsetX = deltaPos.x;

            if (currentOffsetX > maxPower)
            {
                currentOffsetX = maxPower;
            }

            if (currentOffsetX < -maxPower)
            {
                currentOffsetX = -maxPower;
            }

            currentOffsetY = deltaPos.y;
            rotationSpeed = rotationSpeedMax;
            deltaPos = Input.mousePosition;
        }

        transform.Rotate(Vector3.down * Time.deltaTime * currentOffsetX * rotationSpeed);
        transform.Rotate(Vector3.right * Time.deltaTime * currentOffsetY * rotationSpeed);

        rotationSpeed -= Time.deltaTime * rotationSpeedMax;
        if (rotationSpeed < rotationSpeedMin)
        {
            rotationSpeed = rotationSpeedMin;
        }
    }

    /// <summary>
    /// Clamps pitch to 25–75 degrees and removes the roll that the two local Rotate calls can build
    /// up.
    /// </summary>
    private void CheckRot()
    {
        Vector3 currentRotation = transform.eulerAngles;
        if (currentRotation.x > maxX)
        {
            currentRotation.x = maxX;
        }
        if (currentRotation.x < minX)
        {
            currentRotation.x = minX;
        }
        currentRotation.z = 0.0f;
        transform.eulerAngles = currentRotation;
    }

    /// <summary>
    /// Floor index 8 and above gets no apartment list. Everything up to currentFloor is shown and
    /// higher floors are hidden, so floor index 2 leaves floors 0–2 visible. The apartment panel is
    /// hidden on the top floor, and the detail panel always closes.
    /// </summary>
    private void VisualizeFloor()
    {
        if (currentFloor < floorTop)
        {
            apartaments.SetApartamentsCount(currentFloor);
        }

        for (int i = 0; i < floors.Length; i++)
        {
            floors[i].SetActive(true);
        }
        for (int i = floors.Length - 1; i > currentFloor; i--)
        {
            floors[i].SetActive(false);
        }

        floorUI.text = (currentFloor + 1).ToString();

        apartamentsPanel.SetActive(currentFloor < floors.Length - 1);
        infoPanel.SetActive(false);
    }

    /// <summary>
    /// Dispatches on the clicked object's name, so renaming a button in the scene breaks its
    /// action.
    /// </summary>
    public void ButtonClick(GameObject current)
    {
        if (current.name.Equals("Button_Up"))
        {
            if (currentFloor < floors.Length - 1)
            {
                currentFloor++;
                VisualizeFloor();
            }
        }
        else if (current.name.Equals("Button_Down"))
        {
            if (currentFloor > 0)
            {
                currentFloor--;
                VisualizeFloor();
            }
            else
            {
                // At the bottom floor the view is still refreshed, which closes the detail panel.
                VisualizeFloor();
            }
        }
        else if (current.name.Equals("Back button"))
        {
            SceneManager.LoadScene(this.buildingNum);
        }
        else if (current.name.Equals("Button_Info_X"))
        {
            infoPanel.SetActive(false);
        }
        else if (current.name.Equals("Button_Ap_X"))
        {
            // bool.GetHashCode gives 1 for true and 0 for false, so opening moves the panel to x =
            // -163 and shows ">".
            opened = !opened;
            Vector3 position = apTransform.localPosition;
            position.x = positions[opened.GetHashCode()];
            apTransform.localPosition = position;
            apButtonText.text = texts[opened.GetHashCode()];
        }
        else if (current.name.Equals("Button_Ap1"))
        {
            panorama.ShowPanorama(0);
        }
        else if (current.name.Equals("Button_Ap2"))
        {
            panorama.ShowPanorama(1);
        }
        else if (current.name.Equals("Button_Ap3"))
        {
            panorama.ShowPanorama(2);
        }
        else if (current.name.Equals("Button_Entrance"))
        {
            panorama.ShowPanorama(3);
        }
        else if (current.name.Equals("Panorama_X"))
        {
            panorama.HidePanorama();
        }

        // Runs after the chain above for every click. Apartment buttons must be named
        // Button_Apartament_0 upward, and only indices below textApartamentsUI.Length are matched.
        for (int i = 0; i < textApartamentsUI.Length; i++)
        {
            if (current.name.Equals("Button_Apartament_" + i))
            {
                apartaments.SetApartamentInfo(currentFloor, i);
                // Turning the panel off before on makes it go through deactivation and activation
                // even if it was already open.
                infoPanel.SetActive(false);
                infoPanel.SetActive(true);
                break;
            }
        }
    }
}
