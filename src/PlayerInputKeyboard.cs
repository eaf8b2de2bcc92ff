/*
 * Drives the player from keyboard and mouse each frame. It switches the cursor lock, opens and
 * closes the minion card list, moves the CharacterController with jumping and gravity, turns the
 * player and moves its camera. Movement and rotation run only while the cursor is locked, so
 * opening the card list or pressing Escape freezes the player. Picking a card makes that minion
 * the trainer's main minion. Encounter starts a combat and blocks further encounters until the
 * combat controller raises OnCombatEnd; the portraits are then rebuilt.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class PlayerInputKeyboard : MonoBehaviour
{
    [SerializeField] private Camera playerCamera;
    [SerializeField] private float moveSpeed = 6.0f;
    [SerializeField] private CharacterController characterController;
    [SerializeField] private float jumpSpeed = 8.0f;
    [SerializeField] private float gravity = 20.0f;
    [SerializeField] private float yRotationSpeed = 2.0f;
    [SerializeField] private Trainer playerTrainer;
    [SerializeField] private CombatController combatController;
    [SerializeField] private UIMinionCardListView uiMinionCardListView;

    private Vector3 moveDirection = Vector3.zero;
    /// <summary>
    /// True from Encounter until CombatFinished; while set, further encounters are ignored.
    /// </summary>
    private bool isInCombat = false;

    public Trainer PlayerTrainer => playerTrainer;

    [SerializeField] private PlayerCombatControls playerCombatControls;
    public PlayerCombatControls PlayerCombatControls => playerCombatControls;
    private float yRotation;
    [SerializeField] private UIPortraitContainerView portrait;

    void Start()
    {
        // The cursor starts locked, which is the state in which Update moves and rotates the
        // player.
        Cursor.lockState = CursorLockMode.Locked;
        uiMinionCardListView.Hide();
        uiMinionCardListView.OnMinionSelected += OnMinionSelected;
        portrait.Initialise(playerTrainer.Minions);
    }

    private void OnMinionSelected(int minionIndex, UIMinionCardView cardView)
    {
        // The card index is the minion's position in the list, because UIMinionCardListView
        // numbers its cards in list order.
        playerTrainer.MainMinion = playerTrainer.Minions[minionIndex];
    }

    /// <summary>
    /// Regaining focus always relocks the cursor, even if the card list is still open.
    /// </summary>
    void OnApplicationFocus(bool focus)
    {
        Cursor.lockState = CursorLockMode.Locked;
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.I))
        {
            uiMinionCardListView.Show(playerTrainer.Minions,true);
            Cursor.lockState = CursorLockMode.None;
        }
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Cursor.lockState = CursorLockMode.None;
        }
        // A left click relocks the cursor only when the pointer is not over a UI element, so
        // clicks on the card list keep the cursor free.
        if (Input.GetMouseButtonUp(0))
        {
            if (!EventSystem.current.IsPointerOverGameObject())
            {
                Cursor.lockState = CursorLockMode.Locked;
            }
        }
        if (Input.GetKeyUp(KeyCode.S))
        {
            Cursor.lockState = CursorLockMode.Locked;
            uiMinionCardListView.Hide();
        }

        // Input is read only while grounded. In the air, the horizontal velocity from the last
        // grounded frame is kept and only gravity changes it.
        if (characterController.isGrounded)
        {
            // We are grounded, so recalculate
            // move direction directly from axes
            moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
            moveDirection = transform.TransformDirection(moveDirection);
            moveDirection *= moveSpeed;

            if (Input.GetButton("Jump"))
            {
                moveDirection.y = jumpSpeed;
            }
        }

        // Apply gravity. Gravity is multiplied by deltaTime twice (once here, and once below
        // when the moveDirection is multiplied by deltaTime). This is because gravity should be applied
        // as an acceleration (ms^-2)
        moveDirection.y -= gravity * Time.deltaTime;
        // With the cursor free, nothing is moved or rotated on this frame.
        if (!characterController || Cursor.lockState == CursorLockMode.None)
        {
            return;
        }
        // Move the controller
        characterController.Move(moveDirection * Time.deltaTime);
        // The camera update runs after the move, so LookAt aims at the player's new position.
        Rotate();
    }

    /// <summary>
    /// Yaw accumulates in yRotation and is written as the whole set of euler angles, so any pitch
    /// or roll on the player is reset to zero every frame.
    /// </summary>
    private void Rotate()
    {
        // Control the position and angle of the camera
        yRotation += yRotationSpeed * Input.GetAxis("Mouse X");
        transform.eulerAngles = new Vector3(0f, yRotation, 0.0f);

        // Determine if rotation should be performed
        float xRotation = Input.GetAxis("Mouse Y") * 0.25f;
        // The camera only moves vertically while the right mouse button is held, by a quarter of
        // the Mouse Y axis.
        if (!Input.GetMouseButton(1))
        {
            xRotation = 0;
        }

        // Apply rotation updates
        playerCamera.transform.Translate(new Vector3(0, xRotation, Input.GetAxis("Mouse ScrollWheel")));
        // Translate works in the camera's own space. Turning to face the player afterwards makes
        // the vertical move circle around the player and the scroll wheel move toward or away from
        // them.
        playerCamera.transform.LookAt(transform.position);
    }

    /// <summary>
    /// OnCombatEnd is subscribed once per encounter and removed again in CombatFinished, so the
    /// handler never stacks across fights.
    /// </summary>
    public void Encounter(MinionData data)
    {
        if (isInCombat)
            return;
        isInCombat = true;
        // The player's side is built from the trainer, its combat controls and the current main
        // minion index; the opponent is a single encounter built from the given minion data.
        combatController.InitialiseCombat(new PlayerCombatant(playerTrainer, PlayerCombatControls, playerTrainer.mainMinionIndex), new SingleRandomEncounter(data));
        combatController.OnCombatEnd += CombatFinished;
    }

    private void CombatFinished()
    {
        isInCombat = false;
        combatController.OnCombatEnd -= CombatFinished;
        // Portraits are rebuilt from the trainer's minion list once each combat ends.
        portrait.Initialise(playerTrainer.Minions);
    }
}
