/*
 * Runs a turn-based grid game: each turn spawns a random row of bricks and ball pickups, slides
 * every tracked cell down one step, widens the brick count range, and then either ends the game or
 * hands control back to the Player. Start derives the grid step from the screen rect, then places
 * the grid and side walls and configures the Player. The cells list records the live grid objects,
 * and the collision and destruction callbacks remove entries so later moves and loss checks ignore
 * them. The Player's TurnEnded event advances the turn counter and starts the next turn.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class Level073GameManager : MonoBehaviour
{


    #region fields

    [SerializeField]
    private float speed = 10;
    [SerializeField]
    private float spawnFrequency = 0.25f;
    [SerializeField]
    private int numberOfRow = 8;
    [SerializeField]
    private int numberOfColumn = 7;

    [SerializeField]
    private int nTurnToUpgradeMaxCellCount = 1;
    [SerializeField]
    private int upgradeMaxCellCount = 2;
    [SerializeField]
    private int nTurnToUpgradeMinCellCount = 4;
    [SerializeField]
    private int upgradeMinCellCount = 1;
    /// <summary>
    /// Inclusive bounds for a new brick's count. They are reset from the start values each game and
    /// raised by UpgradeDifficulty.
    /// </summary>
    private int currentMinCellCount;
    private int startMinCellCount = 1;
    private int currentMaxCellCount;
    private int startMaxCellCount = 2;

    [SerializeField]
    private int colorStep = 10;
    [SerializeField]
    private Color[] cellColors;
    [SerializeField]
    private int coinsPerVideo = 10;

    [SerializeField]
    private float brickProbability = 0.3f;
    [SerializeField]
    private float powerUpProbability = 0.10f;
    [SerializeField]
    private float emptyProbabilty = 0.20f;
    /// <summary>
    /// Sum of the brick, power-up and empty weights. The share above brick plus power-up is the
    /// chance that a column stays empty.
    /// </summary>
    private float maxSpawnProbability;

    [SerializeField]
    [Range(0, 1)]
    private float addBallProbability = 0.75f;
    [SerializeField]
    private Level073Cell[] brickPrefabs;
    [SerializeField]
    private float[] brickProbabilities;
    [SerializeField]
    private AddBall addBallPrefab;


    [SerializeField]
    private BoxCollider2D leftWall;
    [SerializeField]
    private BoxCollider2D rightWall;
    [SerializeField]
    private BoxCollider2D bottomWall;
    [SerializeField]
    private BoxCollider2D topWall;

    [SerializeField]
    private Level073UIManager uiManager;

    [SerializeField]
    private GameObject player;

    [SerializeField]
    private AudioSource source;
    [SerializeField]
    private AudioClip gameOver;

    private Rect screenRect;
    private float stepX;

    /// <summary>
    /// Total of brickProbabilities, used as the upper end of the weighted prefab pick in
    /// CreateBrick. It is accumulated only once, in SetUpGrid.
    /// </summary>
    private float maxCellProbability;

    private List<Transform> cells;
    private Transform gridContainer;

    private Vector3 bottomLimit;

    private int nTurn;
    /// <summary>
    /// Pickups collected during a turn. They become extra balls only when the next turn starts
    /// without a loss.
    /// </summary>
    private int ballToAddCount;
    #endregion fields

    #region unity methods

    private void Start()
    {

        // The two arrays are paired by index in CreateBrick, so a length mismatch stops setup
        // before anything is built.
        if (brickPrefabs.Length != brickProbabilities.Length)
        {
            throw new Exception("Cell Prefabs and Probabilities don't have the same length !");
        }

        SubscribeToUIManager();

        // Order matters: the grid step needs screenRect, the level bounds need stepX and the grid
        // container, and the player is scaled by stepX.
        SetUpScreen();
        SetUpGrid();
        SetUpLevelBounds();
        SetUpPlayer();

        StartGame();
    }

    #endregion unity methods
    #region event handler
    private void SubscribeToUIManager()
    {
        uiManager.PlayButtonClicked += OnPlayButtonClicked;
    }

    private void OnPlayButtonClicked()
    {
        StartGame();
    }

    #endregion event handler

    private void StartGame()
    {
        uiManager.DisplayHUD(true);

        // Both the play button and the delayed restart after game over come through here, so the
        // per-game counters are reset before the first turn.
        nTurn = 1;

        currentMinCellCount = startMinCellCount;
        currentMaxCellCount = startMaxCellCount;

        StartPlayer();
        NextTurn();
    }

    #region set up methods
    private void SetUpGrid()
    {
        // One step per column plus one spare on each side, taken from the smaller screen side. For
        // example, a 5.6 by 10 rect with 7 columns gives 5.6 / 9 ≈ 0.62.
        stepX = Mathf.Min(screenRect.width, screenRect.height) / (numberOfColumn + 2);

        gridContainer = new GameObject("Grid").transform;
        gridContainer.position = new Vector3(gridContainer.position.x, 3.2f, gridContainer.position.z);
        // Requires a scene object named Items. If none exists, GameObject.Find returns null and
        // this line throws.
        gridContainer.transform.parent = GameObject.Find("Items").gameObject.transform;

        cells = new List<Transform>();

        for (int i = 0; i < brickProbabilities.Length; i++)
        {
            maxCellProbability += brickProbabilities[i];
        }

        maxSpawnProbability = brickProbability + powerUpProbability + emptyProbabilty;

        // Provisional value; SetUpLevelBounds overwrites bottomLimit right after.
        bottomLimit = new Vector3(0, gridContainer.position.y - (numberOfColumn + 1.5f) * stepX, 0);
    }

    #endregion set up methods

    private void CreateLine()
    {
        for (int i = 0; i < numberOfColumn; i++)
        {
            // Weighted choice per column. With the default weights 0.3, 0.1 and 0.2 the range is 0
            // to 0.6, so 0.35 spawns a power-up and 0.5 leaves the column empty.
            float randomValue = UnityEngine.Random.Range(0, maxSpawnProbability);

            float currentProbability = brickProbability;

            if (randomValue < currentProbability)
            {
                CreateBrick(i, 0);
                continue;
            }

            currentProbability += powerUpProbability;

            if (randomValue < currentProbability)
            {
                CreatePowerUp(i, 0);
                continue;
            }


        }
    }

    private void MoveGrid()
    {
        foreach (var cell in cells)
        {
            // Every cell moves down one grid step over 0.5 s, which matches the wait before the
            // turn resolves.
            var newPosition = cell.position - Vector3.up * stepX;
            SimpleTween.DOMove(cell, cell.position, newPosition, 0.5f, 0);
        }
    }

    private void NextTurn()
    {
        uiManager.SetHUDCurrentScore(nTurn);

        StartCoroutine(NextTurnCoroutine());

    }

    private System.Collections.IEnumerator NextTurnCoroutine()
    {
        CreateLine();
        MoveGrid();
        // Runs after the row is created, so the raised range only affects the following turn's
        // bricks.
        UpgradeDifficulty();

        // The loss test runs right after the tweens start, so it raycasts from the cells'
        // positions at that moment.
        if (CheckLoose())
        {

            // Pending pickups are discarded so that they don't add balls in the next game.
            ballToAddCount = 0;
            source.PlayOneShot(gameOver);
            yield return new WaitForSeconds(0.5f);
            GameOver();
        }
        else
        {

            yield return new WaitForSeconds(0.5f);
            // Balls collected during the last turn are added before the Player starts shooting
            // again.
            for (int i = 0; i < ballToAddCount; i++)
            {
                player.GetComponent<Player>().AddBall();
            }
            ballToAddCount = 0;
            player.GetComponent<Player>().StartTurn();
        }
    }



    private void GameOver()
    {
        // Walks backward so that RemoveAt never shifts an entry that hasn't been visited yet.
        for (int i = cells.Count - 1; i > -1; i--)
        {
            Destroy(cells[i].gameObject);
            cells.RemoveAt(i);
        }

        DisplayPlayer(false);

        Level073Utils.SetBestScore(nTurn);
        Level073Utils.GetBestScore();

        uiManager.SetGameOverCurrentScore(nTurn);

        // Restarts by method name after one second, so renaming StartGame would break this call.
        Invoke("StartGame", 1);

    }

    private void DisplayPlayer(bool isShown)
    {
        player.gameObject.SetActive(isShown);

    }

    #region logic methods

    private void UpgradeDifficulty()
    {
        // A turn interval of zero makes these modulo checks throw DivideByZeroException. With the
        // defaults, the max grows by 2 every turn and the min by 1 every fourth turn, so after
        // turn 4 the range is 2 to 10.
        if (nTurn % nTurnToUpgradeMinCellCount == 0)
        {
            currentMinCellCount += upgradeMinCellCount;
        }

        if (nTurn % nTurnToUpgradeMaxCellCount == 0)
        {
            currentMaxCellCount += upgradeMaxCellCount;
        }
    }

    private bool CheckLoose()
    {
        // With no cells, nothing can reach the floor.
        if (cells.Count == 0) return false;

        for (int i = 0; i < cells.Count; i++)
        {
            // Pickups are skipped, and the first other cell in the list decides the result. Its
            // downward ray of 2.25 grid steps ignores layers 9 and 10 and signals a loss only when
            // it hits a collider tagged as floor.
            if (cells[i].CompareTag(Level073Constants.PICKABLE_TAG)) continue;

            var origin = cells[i].position;

            int layerMask = ~(1 << 9 | 1 << 10);
            var hit = Physics2D.Raycast(origin, -Vector3.up, stepX * 2.25f, layerMask);

            if (!hit) return false;

            return hit.collider.CompareTag(Level073Constants.FLOOR_TAG);
        }

        return false;
    }

    private void OnTurnEnded()
    {
        nTurn++;
        NextTurn();
    }

    private void CreatePowerUp(int x, int y)
    {
        var powerUp = Instantiate(addBallPrefab);
        // The handler removes the pickup from cells and counts it toward the next turn's extra
        // balls.
        powerUp.OnCollision += AddBall_OnCollision;


        var powerUpTransform = powerUp.transform;

        powerUpTransform.SetParent(gridContainer);
        powerUpTransform.localPosition = GetPositionFromModel(x, y);
        powerUpTransform.localScale *= stepX;

        cells.Add(powerUpTransform);
    }

    private void AddBall_OnCollision(AddBall sender)
    {
        cells.Remove(sender.transform);
        ballToAddCount++;
    }

    private void AddCoin_OnCollision(AddCoin sender)
    {
        cells.Remove(sender.transform);

        Level073Utils.AddCoins(1);
    }

    private void CreateBrick(int x, int y)
    {
        // Weighted pick over brickProbabilities. Weights 2 and 1 give a range of 0 to 3, so 1.5
        // selects the first prefab and 2.5 the second.
        var randomValue = UnityEngine.Random.Range(0, maxCellProbability);

        float currentProbability = 0;
        Level073Cell prefab = null;
        for (int i = 0; i < brickPrefabs.Length; i++)
        {
            currentProbability += brickProbabilities[i];
            if (randomValue < currentProbability)
            {
                prefab = Instantiate(brickPrefabs[i]);
                break;
            }
        }

        prefab.transform.SetParent(gridContainer);
        prefab.gameObject.name += "_" + x;
        prefab.transform.localScale *= stepX;
        prefab.transform.localPosition = GetPositionFromModel(x, y);
        prefab.OnDestroyedByBall += Cell_OnDestroyedByBall;
        cells.Add(prefab.transform);

        // Integer Random.Range excludes its upper bound, so the +1 makes currentMaxCellCount
        // reachable.
        var cellCount = UnityEngine.Random.Range(currentMinCellCount, currentMaxCellCount + 1);

        prefab._count = cellCount;
        prefab.SetCount(cellCount);
        prefab.SetColors(cellColors, colorStep);
    }

    private void Cell_OnDestroyedByBall(IHitableByBall sender)
    {
        // Senders must be MonoBehaviours, otherwise this cast throws InvalidCastException.
        // Removing the cell keeps MoveGrid and CheckLoose from touching it.
        var monobehaviour = (MonoBehaviour)sender;
        cells.Remove(monobehaviour.transform);

    }

    private Vector3 GetPositionFromModel(int x, int y)
    {
        var verticalOffset = 0;

        // Columns start one step in from the container, so column 0 sits at stepX and column 6 at
        // 7 * stepX. Rows go downward as y grows.
        return new Vector3(stepX + x * stepX, -y * stepX + verticalOffset, 0);
    }
    #endregion logic methods

    #region players
    private void SetUpPlayer()
    {
        // Player size and ball scale follow the grid step so they stay proportional to the cells.
        player.transform.localScale *= stepX;
        player.GetComponent<Player>().Speed = speed;
        player.GetComponent<Player>().SpawnFrequency = spawnFrequency;
        player.GetComponent<Player>().BallScale = stepX;
        player.GetComponent<Player>().ScreenRect = screenRect;
        player.GetComponent<Player>().SetUpTrajectoryDots();
        // Start runs once, so this subscription is made a single time. TurnEnded drives
        // OnTurnEnded and the next turn.
        player.GetComponent<Player>().TurnEnded += OnTurnEnded;
    }

    private void StartPlayer()
    {
        player.GetComponent<Player>().SetUpBalls();
        DisplayPlayer(true);
    }
    #endregion players

    #region utils
    private void SetUpScreen()
    {
        screenRect = CameraTools.GetScreenRect();
    }

    private void SetUpLevelBounds()
    {
        var camera = Camera.main;
        // The grid, numberOfRow + 1 steps tall, is centred in the orthographic view. With size 5
        // the view is 10 tall, and 8 rows at 0.62 take about 5.6, leaving 2.2 above and below.
        var cameraHeight = 2f * camera.orthographicSize;

        var levelHeight = (numberOfRow + 1) * stepX;

        var remainingSpace = cameraHeight - levelHeight;

        var marginTop = remainingSpace * 0.5f;

        var marginBottom = remainingSpace * 0.5f;

        var halfStepX = stepX / 2f;

        // The container's top-left corner sits half a step in from the screen's left edge and
        // below the top margin.
        gridContainer.position = new Vector3(screenRect.xMin + halfStepX, screenRect.yMax - halfStepX - marginTop);

        bottomLimit = new Vector3(0, screenRect.yMin + marginBottom, 0);

        // Side walls are 0.1 wide and one unit taller than the screen, centred on y = 0 at the
        // left and right screen edges.
        var vertical = new Vector2(0.1f, screenRect.height + 1);

        leftWall.transform.position = new Vector3(screenRect.xMin, 0, 0);
        leftWall.size = vertical;

        rightWall.transform.position = new Vector3(screenRect.xMax, 0, 0);
        rightWall.size = vertical;
    }
    #endregion utils
}
