/*
 * Placement piece that must be moved onto a target spot. A faint ghost copy marks the target, and
 * each frame Update checks whether the piece is close enough. Once it is in range it snaps into
 * place, becomes static, shows a green status marker, plays a sound and disables itself so the
 * check stops. setGhostPosition sets the target; until it is called the target is (0,0).
 */
using UnityEngine;

public class Bridge : MonoBehaviour {

    public AudioSource audioSource;
    public Sprite statusSprite;

    private GameObject ghost;
    private GameObject status;
    private Vector2 destination;

    private SpriteRenderer spriteRenderer;
    private SpriteRenderer ghostRenderer;
    private SpriteRenderer statusRenderer;
    private Rigidbody2D body;

    private GameScene gameScene;

    void Awake() {

        this.spriteRenderer = GetComponent<SpriteRenderer>();
        body = GetComponent<Rigidbody2D>();
        createGhost();
    }

    private void Start() {
        if (!GameManager.getInstance.SETTING_SOUND_ENABLED) {
            audioSource.mute = true;
        }
        gameScene = GameReferencesManager.getInstance.getGameScene();
    }

    void Update() {
        if (meetPositionRequirements()) {
            status.SetActive(true);
            ghost.SetActive(false);

            // The body is moved both before and after switching to static, and the transform is
            // then set directly so the piece sits exactly on the target this frame.
            body.MovePosition(destination);
            body.MoveRotation(0f);
            body.bodyType = RigidbodyType2D.Static;
            body.MovePosition(destination);
            body.MoveRotation(0f);


            transform.position = destination;
            transform.rotation = Quaternion.identity;
            audioSource.Play();
            this.enabled = false;
        }
    }

    private void createGhost() {

        status = new GameObject("status");
        status.AddComponent<SpriteRenderer>();
        this.statusRenderer = status.GetComponent<SpriteRenderer>();
        this.statusRenderer.sprite = statusSprite;
        this.statusRenderer.sortingLayerName = "outlines";
        this.statusRenderer.sortingOrder = 1;
        setAlpha(this.statusRenderer, 0.4f, Color.green);

        status.SetActive(false);

        ghost = new GameObject("ghost");
        ghost.AddComponent<SpriteRenderer>();
        this.ghostRenderer = ghost.GetComponent<SpriteRenderer>();
        this.ghostRenderer.sprite = spriteRenderer.sprite;
        this.ghostRenderer.sortingLayerName = "outlines";
        setAlpha(this.ghostRenderer, 0.4f, Color.white);
    }

    private bool meetPositionRequirements() {
        float minDeviation = 0.05f;
        float maxRotation = 5f;

        // The piece must be within 0.05 units on each axis and within 5 degrees of upright.
        // DeltaAngle maps eulerAngles.z into -180..180, so 358 degrees counts as -2 and passes.
        if (Mathf.Abs(destination.x - transform.position.x) <= minDeviation &&
            Mathf.Abs(destination.y - transform.position.y) <= minDeviation &&
            Mathf.Abs(Mathf.DeltaAngle(0f, transform.eulerAngles.z)) <= maxRotation)
        {
            return true;
        }

        return false;
    }

    public void setGhostPosition(float x, float y) {
        this.destination.x = x;
        this.destination.y = y;
        ghost.transform.position = destination;
        status.transform.position = destination;
    }

    private void setAlpha(SpriteRenderer renderer, float alpha, Color color) {
        Color tempColor = color;
        tempColor.a = 0.4f;
        renderer.color = tempColor;
    }
}
