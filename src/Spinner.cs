/*
 * Spins a Rigidbody2D from mouse or touch drags and turns its rotation into progress, score and
 * coins. Each frame it applies drag input as torque, caps speed, adds the degrees turned and
 * drives the spinner sound. Hitting the cap opens a skip window that uses angular drag 0.05
 * instead of Friction. In Survival, after the timer runs out, the spin coming to rest ends the
 * round.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;

public class Spinner : MonoBehaviour {

    public Rigidbody2D Rigid;
    public float Velocity;

    [SerializeField]
    private SpriteRenderer _render;

    
    public float Friction = 0.01f;
    public float MaxVelocity = 50;
    public float MaxSpeedAdd = 20;
    public float SpeedAdd;
    public float DownSpeed = 1;
    private float _startTime;
    public float Coin = 0.01f;
    public float SkipTime;
    public float MaxSkip = 10;

    private Vector3 _oldPosition;
    private Vector3 _newPosition;
    private Vector3 _delta;
    private Vector3 _startPoint;
    private int _indexTouch;

    public bool _move;

    public float CountToAddCoin;
    private float _angle;

    public float a1;
    public float a2;

    void Start()
    {
        if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _indexTouch = -1;
        }
        // -1 selects the mouse pointer in the IsPointerOverGameObject check below.
        _indexTouch = -1;
    }
    
    void Update ()
    {
        Velocity = Rigid.angularVelocity;
        
        // At time scale 0, as set by PauseGame, the sound is muted and nothing else runs, so no
        // input, rotation or progress happens.
        if (Time.timeScale <= 0)
        {
            SoundController.Instance.UpdateSpinnerSound(0, 0);
            return;
        }

        UserInput();
        Rotate();
        GamePage.Instance.UpdateSpeed((int)(Rigid.angularVelocity * Time.deltaTime * 60));
        
        if (Mathf.Abs(Rigid.angularVelocity) > 1000)
        {
            SoundController.Instance.UpdateSpinnerSound(1, 1);
        }
        else
        {
            // Below 1000 °/s, the first sound value scales with speed over 1000 and the second
            // with speed over MaxVelocity: 500 with MaxVelocity 800 gives 0.5 and 0.625.
            SoundController.Instance.UpdateSpinnerSound(Mathf.Abs(Rigid.angularVelocity / 1000), Mathf.Abs(Rigid.angularVelocity / MaxVelocity));
        }
        
        // While SkipTime counts down, the drag stays at 0.05 and the spin coasts; afterwards
        // Friction applies again.
        if (SkipTime <= 0)
        {
            Rigid.angularDrag = Friction;
        }
        else
        {
            SkipTime -= Time.deltaTime;
            Rigid.angularDrag = 0.05f;
        }


    }

    public void ResetSpinner()
    {
        Rigid.angularVelocity = 0;
        SpeedAdd = 0;
    }

    private void Rotate()
    {
        // Clamps to ±MaxVelocity, keeping the direction, and restarts the skip window.
        if (Mathf.Abs(Rigid.angularVelocity) >= MaxVelocity)
        {
            Rigid.angularVelocity = Rigid.angularVelocity > 0 ? MaxVelocity : -MaxVelocity;
            SkipTime = MaxSkip;
        }
        
        _angle = Mathf.Abs(Rigid.angularVelocity * Time.deltaTime);
        GameController.AngleProgress +=  _angle;

        CountToAddCoin += _angle;
        

        if (CountToAddCoin >= 1000)
        {
            // Subtracting 1000 keeps the overshoot, so a counter at 1030 carries 30 into the next
            // coin. The (int) cast drops Coin's fraction, so 2.7 adds 2.
            CountToAddCoin -= 1000;
            GameData.TotalCoin += (int) Coin;
        }

        GameController.Score += Mathf.Abs(Rigid.angularVelocity * Time.deltaTime);

        if (Mathf.Abs(Rigid.angularVelocity) < 0.1f)
        {
            Rigid.angularVelocity = 0;

            if (GameController.PlayMode == PlayMode.Survival)
            {
                // StopGame sets Finish, so this branch runs only once per timeout.
                if (GameController.State == GameState.Timeout)
                {
                    GameController.Instance.StopGame();
                    PageManager.Instance.FinishPopup.Show();
                    if (GameData.IsTryNewSpin)
                    {
                        GameController.Instance._spinner.ChangeSprite(GameData.Instance.SpritesSpine[GameData.CurrentSpinSelected]);
                    }
                }
            }
        }
    }

    private void UserInput()
    {
        if (GameController.State == GameState.Finish)
        {
            if (Input.GetMouseButtonDown(0))
            {
                GameController.Instance.StartGame();
            }
            return;
        }

        // Only Stoped and Running accept drags; during Timeout the spinner just coasts.
        if (GameController.State != GameState.Stoped &&
            GameController.State != GameState.Running) return;

        if (Input.GetMouseButtonDown(0))
        {
            // A press over a UI element does not start a drag.
            if (!EventSystem.current.IsPointerOverGameObject(_indexTouch))
            {
                _move = true; 
            }
            _startTime = Time.time;
            _oldPosition = GetMousePosition();
            _startPoint = GetMousePosition();
        }
        else if (Input.GetMouseButton(0))
        {
            if (_move)
            {
                // The first held frame with the spinner already turning starts the survival timer.
                if (GameController.State == GameState.Stoped && Rigid.angularVelocity != 0)
                {
                    GameController.State = GameState.Running;
                }

                if (Mathf.Abs(Rigid.angularVelocity) < MaxVelocity)
                {
                    _newPosition = GetMousePosition();
                    _delta = _newPosition - _oldPosition;
                    // Speed grows with the squared distance from the press point over the time
                    // held, because _oldPosition is set only on press. For example, 2 units after
                    // 0.5 s with DownSpeed 1 gives 4 / 0.5 = 8, which is then capped at
                    // MaxSpeedAdd.
                    SpeedAdd = _delta.sqrMagnitude / ((Time.time - _startTime) * DownSpeed);
                    if (SpeedAdd > MaxSpeedAdd)
                    {
                        SpeedAdd = MaxSpeedAdd;
                    }

                    var direction = 1;

                    Debug.DrawLine(transform.position, _startPoint);
                    Debug.DrawLine(transform.position, _newPosition);
                    
                    a1 = GameHelper.GetAngleVector(transform.position, _startPoint);
                    a2 = GameHelper.GetAngleVector(transform.position, _newPosition);

                    float oppositeAngle;


                    // direction is +1 when a2 lies in the half-turn from a1 up to a1 + 180, and -1
                    // otherwise. For a1 = 90, a2 = 120 gives +1 and a2 = 300 gives -1. For a1 =
                    // 270, the test uses the range from a1 - 180 to a1 instead.
                    if (a1 > 180)
                    {
                        oppositeAngle = a1 - 180;
                        if (a2 < a1 && a2 > oppositeAngle)
                        {
                            direction = -1;
                        }
                        else
                        {
                            direction = 1;
                        }
                    }
                    else
                    {
                        oppositeAngle = a1 + 180;

                        if (a2 > a1 && a2 < oppositeAngle)
                        {
                            direction = 1;
                        }
                        else
                        {
                            direction = -1;
                        }
                    }

                    Rigid.AddTorque(SpeedAdd * direction);
                }
                else
                {
                    // Dragging at the cap keeps renewing the skip window instead of adding torque.
                    SkipTime =MaxSkip;
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            _move = false;
        }
    }

    Vector2 GetMousePosition()
    {
        // Converting to Vector2 drops z, so the stored points lie at z = 0 and drag distances are
        // measured in the XY plane.
        return Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }

    public void ChangeSprite(Sprite sprite)
    {
        _render.sprite = sprite;
    }
}
