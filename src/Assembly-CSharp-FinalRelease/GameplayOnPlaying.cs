/*
 * Runs the active play phase of a cube-carving puzzle, where the player hits or marks cubes in a
 * 3D grid. Start pulls the grid, its bounds and the per-cube state flags from the loading object,
 * then destroys that object. Each frame, Update handles one GUI request: switching action, moving
 * a cutting section, hinting or showing the tutorial. LateUpdate then handles a cube picked
 * through the camera manager; on frames without a pick it advances the clock and checks for a win
 * or loss. The cube arrays are shared by reference with GameplayHelper, and each cube's world
 * position doubles as its grid index.
 */
using UnityEngine;

public class GameplayOnPlaying : MonoBehaviour
{

    /// <summary>
    /// Manager references are looked up by type in Start; the getters are private, so other classes
    /// can only assign them.
    /// </summary>
    private SceneManager_Gameplay sceneManager; public SceneManager_Gameplay SceneManager { private get { return sceneManager; } set { this.sceneManager = value; } }
    private GUIManager_Gameplay guiManager; public GUIManager_Gameplay GUIManager { private get { return guiManager; } set { this.guiManager = value; } }
    private CameraManager_Gameplay cameraManager; public CameraManager_Gameplay CameraManager { private get { return cameraManager; } set { this.cameraManager = value; } }

    /// <summary>
    /// Fixed inclusive grid bounds copied from the loaded level data in init; section movement,
    /// neighbour reveals and the wireframe box all use them.
    /// </summary>
    private int maxX; private int MaxX { get { return maxX; } set { this.maxX = value; } }
    private int maxY; private int MaxY { get { return maxY; } set { this.maxY = value; } }
    private int maxZ; private int MaxZ { get { return maxZ; } set { this.maxZ = value; } }
    private int minX; private int MinX { get { return minX; } set { this.minX = value; } }
    private int minY; private int MinY { get { return minY; } set { this.minY = value; } }
    private int minZ; private int MinZ { get { return minZ; } set { this.minZ = value; } }
    /// <summary>
    /// Public copies of the bounds, set equal to the fixed bounds in init and not changed again
    /// here.
    /// </summary>
    private int currentMaxX; public int CurrentMaxX { get { return currentMaxX; } private set { this.currentMaxX = value; } }
    private int currentMaxY; public int CurrentMaxY { get { return currentMaxY; } private set { this.currentMaxY = value; } }
    private int currentMaxZ; public int CurrentMaxZ { get { return currentMaxZ; } private set { this.currentMaxZ = value; } }
    private int currentMinX; public int CurrentMinX { get { return currentMinX; } private set { this.currentMinX = value; } }
    private int currentMinY; public int CurrentMinY { get { return currentMinY; } private set { this.currentMinY = value; } }
    private int currentMinZ; public int CurrentMinZ { get { return currentMinZ; } private set { this.currentMinZ = value; } }
    /// <summary>
    /// Grid of cube transforms indexed [x, y, z], where each index matches the cube's truncated
    /// world position; a destroyed cube's entry compares equal to null under Unity's object
    /// equality.
    /// </summary>
    private Transform[,,] cubesInstances; public Transform[,,] CubesInstances { get { return cubesInstances; } private set { this.cubesInstances = value; } }
    /// <summary>
    /// Bit flags per cell (ANSWER, MARKED, BROKEN are tested here), indexed the same way as
    /// CubesInstances.
    /// </summary>
    private CUBE_STATE[,,] cubesStates; public CUBE_STATE[,,] CubesStates { get { return cubesStates; } private set { this.cubesStates = value; } }
    /// <summary>
    /// Count of cubes still to be knocked out; judge declares a win when it reaches zero or below.
    /// </summary>
    private int remainingFillingCubes; public int RemainingFillingCubes { get { return remainingFillingCubes; } private set { this.remainingFillingCubes = value; } }
    /// <summary>
    /// Publicly settable; judge declares a loss only once this drops below zero, so zero still
    /// allows play.
    /// </summary>
    private int remainingMistakeChances; public int RemainingMistakeChances { get { return remainingMistakeChances; } set { this.remainingMistakeChances = value; } }
    private float elapsedGameTime; public float ElapsedGameTime { get { return elapsedGameTime; } private set { this.elapsedGameTime = value; } }
    private float maxGameTime; public float MaxGameTime { get { return maxGameTime; } private set { this.maxGameTime = value; } }
    /// <summary>
    /// Chooses whether a picked cube is hit or marked in LateUpdate; init starts it at MARK.
    /// </summary>
    private PLAY_ACTION playAction; public PLAY_ACTION PlayAction { get { return playAction; } private set { this.playAction = value; } }
    /// <summary>
    /// Section state: initSection sets the axis, starting index and direction from the camera
    /// angle, and moveSection steps the index one layer at a time.
    /// </summary>
    private AXIS currentSectionAxis; private AXIS CurrentSectionAxis { get { return currentSectionAxis; } set { this.currentSectionAxis = value; } }
    private int currentSectionIndex; private int CurrentSectionIndex { get { return currentSectionIndex; } set { this.currentSectionIndex = value; } }
    private SECTION_MOVE currentSectionMovingDirection; private SECTION_MOVE CurrentSectionMovingDirection { get { return currentSectionMovingDirection; } set { this.currentSectionMovingDirection = value; } }
    /// <summary>
    /// True while at least one layer is hidden by section movement; tryToMoveSection uses it to
    /// decide when to re-run initSection and when to hide the wireframe.
    /// </summary>
    private bool isMovingSection; private bool IsMovingSection { get { return isMovingSection; } set { this.isMovingSection = value; } }

    #region Camera Property
    /// <summary>
    /// Camera and target positions flattened onto the XZ plane (y = 0) so the angle between them
    /// picks the cutting axis.
    /// </summary>
    private Vector3 cameraTartgetProjection; private Vector3 CameraTargetProjection { get { return cameraTartgetProjection; } set { this.cameraTartgetProjection = value; } }
    private Vector3 cameraProjection; private Vector3 CameraProjection { get { return cameraProjection; } set { this.cameraProjection = value; } }
    private float angleBetweenCameraAndItsTarget; private float AngleBetweenCameraAndItsTarget { get { return angleBetweenCameraAndItsTarget; } set { this.angleBetweenCameraAndItsTarget = value; } }
    #endregion

    #region Spark & Mistake effect property
    /// <summary>
    /// Next slot in the pool of three knock effects, cycling 0, 1, 2, 0.
    /// </summary>
    private int indexDestroyEffect; private int IndexDestroyEffect { get { return indexDestroyEffect; } set { this.indexDestroyEffect = value; } }
    private GameObject[] destroyEffect; private GameObject[] DestroyEffect { get { return destroyEffect; } set { this.destroyEffect = value; } }
    private GameObject mistakeEffect; private GameObject MistakeEffect { get { return mistakeEffect; } set { this.mistakeEffect = value; } }
    private GameObject mistakeEffectWithMistakeChanceBoard; private GameObject MistakeEffectWithMistakeChanceBoard { get { return mistakeEffectWithMistakeChanceBoard; } set { this.mistakeEffectWithMistakeChanceBoard = value; } }
    #endregion

    /// <summary>
    /// The order matters: init must fill the bounds and arrays before the wireframe and camera
    /// target use them, and CameraManager.Gameplay is set before controlInit runs.
    /// </summary>
    private void Start()
    {
        #region Find Core Instances

        SceneManager = FindObjectOfType(typeof(SceneManager_Gameplay)) as SceneManager_Gameplay;
        GUIManager = FindObjectOfType(typeof(GUIManager_Gameplay)) as GUIManager_Gameplay;
        CameraManager = FindObjectOfType(typeof(CameraManager_Gameplay)) as CameraManager_Gameplay;

        CameraManager.Gameplay = this;

        #endregion

        #region Initialize cubes & player state

        init();

        #endregion

        #region Camera setting

        CameraManager.controlInit();
        CameraManager.enabled = true;

        #endregion

        // Draws the outline box around the grid from the fixed bounds; tryToMoveSection later
        // shows and hides it.
        BoxWireframe.createBox(MaxX, MaxY, MaxZ, MinX, MinY, MinZ);

        #region Initialize Camera & Current Section

        // Centre of the grid in XZ, with integer division before conversion: MaxX 5 and MinX 0
        // give 5 / 2 = 2, not 2.5.
        CameraTargetProjection = new Vector3((MaxX + MinX) / 2, 0, (MaxZ + MinZ) / 2);
        CameraProjection = new Vector3(0, 0, 0);

        #endregion

        IndexDestroyEffect = 0;
        // Three reusable knock effects are made up front and reused round-robin by
        // playDestroyEffect, so up to three can play at once without new instances.
        DestroyEffect = new GameObject[3];
        GameObject effectPrefab = Resources.Load("Prefab/Vfx/Vfx_Block_Knock", typeof(GameObject)) as GameObject;
        DestroyEffect[0] = Instantiate(effectPrefab) as GameObject;
        DestroyEffect[0].active = false;
        DestroyEffect[1] = Instantiate(effectPrefab) as GameObject;
        DestroyEffect[1].active = false;
        DestroyEffect[2] = Instantiate(effectPrefab) as GameObject;
        DestroyEffect[2].active = false;
        effectPrefab = Resources.Load("Prefab/Vfx/Vfx_GameMistake2", typeof(GameObject)) as GameObject;
        MistakeEffect = Instantiate(effectPrefab) as GameObject;
        MistakeEffect.active = false;
        effectPrefab = Resources.Load("Prefab/Vfx/Vfx_GameMistake1", typeof(GameObject)) as GameObject;
        MistakeEffectWithMistakeChanceBoard = Instantiate(effectPrefab) as GameObject;
        MistakeEffectWithMistakeChanceBoard.active = false;

        // The start effect carries a handler whose action turns off the collider on the object
        // named Obj_Collider.
        GameObject effect = Instantiate(Resources.Load("Prefab/Vfx/Vfx_GameStart", typeof(GameObject))) as GameObject;
        doSomethingOnDestroy doSomethingOnDestroy = effect.AddComponent<doSomethingOnDestroy>();
        doSomethingOnDestroy.action = new action();
    }

    /// <summary>
    /// Action handed to the start effect's handler; its act finds Obj_Collider by name and disables
    /// its collider.
    /// </summary>
    private class action : IAct
    {
        public void act()
        {
			GameObject collider = GameObject.Find("Obj_Collider");
            collider.collider.enabled = false;
        }
    }

    #region Main Update Method
    /// <summary>
    /// Requests are checked in a fixed priority order and only the first one set is handled this
    /// frame; each branch returns so the rest wait.
    /// </summary>
    private void Update()
    {
        #region Player Action
        if (GUIManager != null && GUIManager.NeedSwitchPlayAction)
        {
            switchPlayAction();
            return;
        }

        if (GUIManager != null && GUIManager.NeedMoveSection)
        {
            tryToMoveSection(GUIManager.SectionMovingDirection);
            return;
        }

        if (GUIManager != null && GUIManager.NeedHint)
        {
            tryToHint();
            return;
        }

        if (GUIManager != null && GUIManager.NeedShowTutorial)
        {
            tryToShowTutorial();
            return;
        }
        #endregion
    }

    /// <summary>
    /// A cube pick takes the whole frame: the early return skips the clock and the judge, so a pick
    /// frame adds no time.
    /// </summary>
    private void LateUpdate()
    {
        #region Player Action
        if (CameraManager != null && CameraManager.NeedHitCube)
        {
            switch (PlayAction)
            {
                case PLAY_ACTION.HIT:
                    tryToDestoryTheCube(CameraManager.ActionCube);
                    break;
                case PLAY_ACTION.MARK:
                    tryToMarkTheCube(CameraManager.ActionCube);
                    break;
            }

            return;
        }
        #endregion

        // The clock only runs while this component is enabled; judge disables it on a win or loss,
        // which freezes ElapsedGameTime.
        ElapsedGameTime = ElapsedGameTime + Time.deltaTime;

        #region Judge
        judge();
        #endregion
    }

    /// <summary>
    /// Read-only alias of ElapsedGameTime, used when logging the play time on a win.
    /// </summary>
    public float PassTime { get { return ElapsedGameTime; } }
    #endregion

    /// <summary>
    /// Copies the loaded level into this component, then removes the loader, so nothing may read
    /// the loader after this returns.
    /// </summary>
    private void init()
    {
        #region Initialize cubes & player state informations

        // The loader is found as the sibling child named GameplayIsOnLoading under this object's
        // parent.
        GameplayOnLoading gameplayOnLoading = transform.parent.FindChild("GameplayIsOnLoading").gameObject.GetComponent<GameplayOnLoading>();
        CubesInstances = gameplayOnLoading.Cubes;
        CubesStates = gameplayOnLoading.Data.CUBES_STATE;
        // Each fixed bound and its public copy are assigned the same loaded value in one chained
        // assignment.
        MaxX = CurrentMaxX = gameplayOnLoading.Data.MAX_X;
        MaxY = CurrentMaxY = gameplayOnLoading.Data.MAX_Y;
        MaxZ = CurrentMaxZ = gameplayOnLoading.Data.MAX_Z;
        MinX = CurrentMinX = gameplayOnLoading.Data.MIN_X;
        MinY = CurrentMinY = gameplayOnLoading.Data.MIN_Y;
        MinZ = CurrentMinZ = gameplayOnLoading.Data.MIN_Z;
        RemainingFillingCubes = gameplayOnLoading.Data.MAX_FILLING_CUBES;
        // Lottery mode takes its mistake allowance and time limit from LotteryConfig; every other
        // mode uses LevelConfig.
        if (LevelInfo.Mode != GAME_MODE.LOTTERY)
        {
            RemainingMistakeChances = LevelConfig.getMaxMistakeChances();
            MaxGameTime = LevelConfig.getMaxGameTime();
        }
        else
        {
            RemainingMistakeChances = LotteryConfig.getMaxMistakeChances();
            MaxGameTime = LotteryConfig.getMaxGameTime();
        }
        PlayAction = PLAY_ACTION.MARK;

        // GameplayHelper gets the same array references, so state changes made here are visible to
        // its hint logic.
        GameplayHelper.Instance.CubesInstances = CubesInstances;
        GameplayHelper.Instance.CubesStates = CubesStates;
        GameplayHelper.Instance.GUICollider = GameObject.Find("Obj_Collider");
        #endregion

        // Destroyed immediately rather than at frame end, after all of its data has been read
        // above.
        DestroyImmediate(gameplayOnLoading.gameObject);
    }

    #region Action Method
    /// <summary>
    /// Toggles between HIT and MARK; any other value is left as it is.
    /// </summary>
    private void switchPlayAction()
    {
        if (PlayAction == PLAY_ACTION.HIT)
        {
            PlayAction = PLAY_ACTION.MARK;
        }
        else if (PlayAction == PLAY_ACTION.MARK)
        {
            PlayAction = PLAY_ACTION.HIT;
        }
    }

    /// <summary>
    /// Destroys every remaining cube that is not part of the answer, through destroyTheCube, so
    /// effects, neighbour reveals and the remaining count all update as if each were hit.
    /// </summary>
    private void destroyAllCubes()
    {
        Transform tempTransform;
        Transform[,,] cubes = CubesInstances;
        int x = cubes.GetLength(0);
        int y = cubes.GetLength(1);
        int z = cubes.GetLength(2);
        for (int i = 0; i < x; i++)
        {
            for (int j = 0; j < y; j++)
            {
                for (int k = 0; k < z; k++)
                {
                    tempTransform = cubes[i, j, k];
                    if (tempTransform != null)
                    {
                        // The state is read by the cube's truncated world position, which has to
                        // match its array index.
                        CUBE_STATE state = CubesStates[(int)tempTransform.position.x, (int)tempTransform.position.y, (int)tempTransform.position.z];
                        if (!Flag.isFlagsOn((int)state, (int)CUBE_STATE.ANSWER))
                        {
                            destroyTheCube(tempTransform);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// With the debug helper flag on, a hint clears the whole puzzle; otherwise it is passed to
    /// GameplayHelper when an instance exists.
    /// </summary>
    private void tryToHint()
    {
        if (DebugUtility.isDebugHelper == true)
        {
            destroyAllCubes();
        }
        else
        {
            if (GameplayHelper.Instance != null)
            {
                GameplayHelper.Instance.tryToHint();
            }
        }
    }

    /// <summary>
    /// Counts the request first, then either clears the puzzle in debug mode or advances the guide
    /// panel and pauses the scene through SceneManager_Gameplay.workAsPause.
    /// </summary>
    private void tryToShowTutorial()
    {
        UBMManager.Instance.countHelper();
        if (DebugUtility.isDebugHelper)
        {
            destroyAllCubes();
        }
        else
        {
            UIPanelManager UIPanel = GameObject.Find("Guide_UIPanelManager").GetComponent<UIPanelManager>();
            UIPanel.MoveForward();
            SceneManager_Gameplay gameplay = FindObjectOfType(typeof(SceneManager_Gameplay)) as SceneManager_Gameplay;
            gameplay.workAsPause();
        }
    }

    /// <summary>
    /// When no layer is hidden yet, the wireframe is shown and the section is re-chosen from the
    /// current camera angle before stepping; if the step leaves nothing hidden, the wireframe is
    /// hidden again.
    /// </summary>
    private void tryToMoveSection(SECTION_MOVE playerOperation)
    {
        if (!IsMovingSection)
        {
            BoxWireframe.Instance.Show();
            initSection();
        }
        moveSection(playerOperation);

        if (!IsMovingSection)
        {
            BoxWireframe.Instance.Hide();
        }
    }

    /// <summary>
    /// Picks the cutting axis and the starting index just outside the grid from where the camera
    /// sits relative to the grid centre.
    /// </summary>
    private void initSection()
    {
        #region Caculate camera & target projecion

        Vector3 tempProjection = CameraProjection;
        tempProjection.x = CameraManager.transform.position.x;
        tempProjection.z = CameraManager.transform.position.z;
        tempProjection.y = 0;
        CameraProjection = tempProjection;
        // Vector3.Angle gives 0 to 180 degrees between the two flattened vectors, so the four
        // ranges below cover the whole result.
        AngleBetweenCameraAndItsTarget = Vector3.Angle(CameraTargetProjection, CameraProjection);

        #endregion

        #region Find section
        float cameraPorjPosX = CameraProjection.x;
        float cameraPorjPosZ = CameraProjection.z;
        float angle = AngleBetweenCameraAndItsTarget;
        
        // Camera near the target direction: cut along Z starting past MaxZ and moving backward.
        // With MaxZ 4, the index starts at 5.
        if (angle >= 0 && angle < 40)
        {
            CurrentSectionIndex = MaxZ + 1;
            CurrentSectionAxis = AXIS.Z;
            CurrentSectionMovingDirection = SECTION_MOVE.BACKWARD;
        }

        // Side views are split by the sign of the camera's Z; a Z of exactly 0 in this range
        // matches neither test and keeps the previous axis and index.
        if (angle >= 40 && angle < 125 && cameraPorjPosZ > 0)
        {
            CurrentSectionIndex = -1;
            CurrentSectionAxis = AXIS.X;
            CurrentSectionMovingDirection = SECTION_MOVE.FORWARD;
        }

        // Camera opposite the target direction: cut along Z starting before index 0 and moving
        // forward.
        if (angle >= 125 && angle < 180)
        {
            CurrentSectionIndex = -1;
            CurrentSectionAxis = AXIS.Z;
            CurrentSectionMovingDirection = SECTION_MOVE.FORWARD;
        }

        if (angle >= 40 && angle < 125 && cameraPorjPosZ < 0)
        {
            CurrentSectionIndex = MaxX + 1;
            CurrentSectionAxis = AXIS.X;
            CurrentSectionMovingDirection = SECTION_MOVE.BACKWARD;
        }
        #endregion

        // A freshly chosen section has no hidden layers yet.
        IsMovingSection = false;
    }

    /// <summary>
    /// The player's forward peels one more layer away from the starting side and backward restores
    /// the last peeled layer. Trace for Z, BACKWARD, MaxZ 4, MinZ 0, index 5: forward gives factor
    /// -1, index 4 &gt; 0, layer 4 is hidden and layer 3 gets its moving-section look. Repeated
    /// forwards stop at index 1, since 0 &gt; 0 fails and the step is undone, so the MinZ layer
    /// always stays visible. Backward gives factor 1, reactivates layer 4 and moves the index back
    /// to 5, which is past MaxZ and clears IsMovingSection.
    /// </summary>
    private void moveSection(SECTION_MOVE playerOperation)
    {
        int axisMax = (CurrentSectionAxis == AXIS.X) ? MaxX :
            (CurrentSectionAxis == AXIS.Z) ? MaxZ : MaxY;
        int axisMin = (CurrentSectionAxis == AXIS.X) ? MinX :
            (CurrentSectionAxis == AXIS.Z) ? MinZ : MinY;

        // +1 when the player moves in the section's own direction, -1 otherwise; it both steps the
        // index and chooses which neighbour layer is updated.
        int dramaticalFactor = (CurrentSectionMovingDirection == playerOperation) ? 1 : -1;

        if (CurrentSectionMovingDirection == SECTION_MOVE.BACKWARD)
        {
            switch (playerOperation)
            {
                // The index moves first and is rolled back if it would reach the far bound, so the
                // last layer is never hidden.
                case SECTION_MOVE.FORWARD: CurrentSectionIndex += dramaticalFactor;
                                           if (CurrentSectionIndex > axisMin)
                                           {
                                               setSectionActive(CurrentSectionAxis, CurrentSectionIndex, dramaticalFactor, false); IsMovingSection = true;
                                           }
                                           else { CurrentSectionIndex -= dramaticalFactor; }
                                           break;
                // The current layer is restored before the index moves; once the index leaves the
                // grid, the section counts as fully restored.
                case SECTION_MOVE.BACKWARD: if (CurrentSectionIndex <= axisMax)
                                            {
                                                setSectionActive(CurrentSectionAxis, CurrentSectionIndex, -1 * dramaticalFactor, true);
                                                CurrentSectionIndex += dramaticalFactor;
                                                IsMovingSection = true;
                                                if (CurrentSectionIndex > axisMax)
                                                {
                                                    IsMovingSection = false;
                                                }
                                            }
                                            else { return; }
                                            break;
            }

        }
        else if (CurrentSectionMovingDirection == SECTION_MOVE.FORWARD)
        {
            switch (playerOperation)
            {
                // Mirror of the backward case: starting at -1, forward hides layers 0, 1 and up,
                // stopping before MaxX or MaxZ.
                case SECTION_MOVE.FORWARD: CurrentSectionIndex += dramaticalFactor;
                                           if (CurrentSectionIndex < axisMax)
                                           {
                                               setSectionActive(CurrentSectionAxis, CurrentSectionIndex, dramaticalFactor, false); IsMovingSection = true;
                                           }
                                           else { CurrentSectionIndex -= dramaticalFactor; }
                                           break;
                // Restores layers downward and clears IsMovingSection once the index drops below
                // the minimum.
                case SECTION_MOVE.BACKWARD: if (CurrentSectionIndex >= axisMin)
                                            {
                                                setSectionActive(CurrentSectionAxis, CurrentSectionIndex, -1 * dramaticalFactor, true);
                                                CurrentSectionIndex += dramaticalFactor;
                                                IsMovingSection = true;
                                                if (CurrentSectionIndex < axisMin)
                                                {
                                                    IsMovingSection = false;
                                                }
                                            }
                                            else { return; }
                                            break;
            }

        }
    }

    /// <summary>
    /// Turns every cube in one layer on or off; the two loop sizes come from the two axes other
    /// than the cut axis.
    /// </summary>
    private void setSectionActive(AXIS axis, int index, bool isActive)
    {
        int leng = 0, wide = 0;
        int xMax = 0, xMin = 0, yMax = 0, yMin = 0;
        switch (axis)
        {
            case AXIS.X: xMax = MaxY; xMin = MinY;
                            yMax = MaxZ; yMin = MinZ;
                                                    break;
            case AXIS.Y: xMax = MaxX; xMin = MinX;
                            yMax = MaxZ; yMin = MinZ;
                                                    break;
            case AXIS.Z: xMax = MaxX; xMin = MinX;
                            yMax = MaxY; yMin = MinY;
                                                    break;
        }

        // Both sizes are inclusive: bounds 0 to 4 give 5 cells.
        leng = 1 + xMax - xMin;
        wide = 1 + yMax - yMin;
        for (int i = 0; i < leng; i++)
        {
            for (int j = 0; j < wide; j++)
            {
                switch (axis)
                {
                    case AXIS.X: if (null != CubesInstances[index, i, j])
                                 {
                                     CubesInstances[index, i, j].gameObject.SetActiveRecursively(isActive);
                                 }
                             break;
                    case AXIS.Y:if (null != CubesInstances[i, index, j])
                                {
                                    CubesInstances[i, index, j].gameObject.SetActiveRecursively(isActive);
                                }
                             break;
                    case AXIS.Z: if (null != CubesInstances[i, j, index])
                                 {
                                     CubesInstances[i, j, index].gameObject.SetActiveRecursively(isActive);
                                 }
                             break;
                }
            }
        }
    }

    /// <summary>
    /// Like the three-argument overload, and also switches the neighbour layer at index +
    /// operationIndex to the opposite moving-section look, so the newly exposed face shows while a
    /// layer is hidden.
    /// </summary>
    private void setSectionActive(AXIS axis, int index, int operationIndex, bool isActive)
    {
        int leng = 0, wide = 0;
        int xMax = 0, xMin = 0, yMax = 0, yMin = 0;
        switch (axis)
        {
            case AXIS.X: xMax = MaxY; xMin = MinY;
                yMax = MaxZ; yMin = MinZ;
                break;
            case AXIS.Y: xMax = MaxX; xMin = MinX;
                yMax = MaxZ; yMin = MinZ;
                break;
            case AXIS.Z: xMax = MaxX; xMin = MinX;
                yMax = MaxY; yMin = MinY;
                break;
        }

        leng = 1 + xMax - xMin;
        wide = 1 + yMax - yMin;
        for (int i = 0; i < leng; i++)
        {
            for (int j = 0; j < wide; j++)
            {
                switch (axis)
                {
                    case AXIS.X:
                        if (CubesInstances[index, i, j] != null)
                        {
                            CubesInstances[index, i, j].gameObject.SetActiveRecursively(isActive);

                            // Empty or destroyed neighbour cells are skipped.
                            if (null != CubesInstances[index + operationIndex, i, j])
                            {
                                CubeUtility.setTheCubeVisiableOnMovingSection(CubesInstances[index + operationIndex, i, j].gameObject, !isActive);
                            }
                        }
                        break;
                    case AXIS.Y:
                        if (CubesInstances[i, index, j] != null)
                        {
                            CubesInstances[i, index, j].gameObject.SetActiveRecursively(isActive);

                            if (null != CubesInstances[i, index + operationIndex, j])
                            {
                                CubeUtility.setTheCubeVisiableOnMovingSection(CubesInstances[i, index + operationIndex, j].gameObject, !isActive);
                            }
                        }
                        break;
                    case AXIS.Z:
                        if (CubesInstances[i, j, index] != null)
                        {
                            CubesInstances[i, j, index].gameObject.SetActiveRecursively(isActive);

                            if (null != CubesInstances[i, j, index + operationIndex])
                            {
                                CubeUtility.setTheCubeVisiableOnMovingSection(CubesInstances[i, j, index + operationIndex].gameObject, !isActive);
                            }
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Steps backward until no layer is hidden, restoring every peeled layer; each call reuses the
    /// section chosen when peeling began, because initSection only runs while nothing is hidden.
    /// </summary>
    public void moveSectionBackToOriginalState()
    {
        while (IsMovingSection)
        {
            tryToMoveSection(SECTION_MOVE.BACKWARD);
        }
    }

    /// <summary>
    /// Marked cubes ignore hits; an unmarked non-answer cube is knocked out; an unmarked answer
    /// cube starts the mistake handling instead.
    /// </summary>
    private void tryToDestoryTheCube(Transform cube)
    {
        CUBE_STATE tmpState = getStateOfTheCube(cube);
        if (!isTheCubeMarked(tmpState))
        {
            if (!isTheCubeAnswer(tmpState))
            {
                destroyTheCube(cube);
            }
            else
            {
                // The mistake is handled by a new MistakeEffectHandler object that is given this
                // component and the cube.
                makeMistakeWithTheCube(cube);
            }
        }
    }

    /// <summary>
    /// Marking is ignored while the cube's animation is still playing, so a toggle cannot start
    /// during Block_Mark; broken cubes cannot be marked.
    /// </summary>
    private void tryToMarkTheCube(Transform cube)
    {
        if (!cube.animation.isPlaying)
        {
            CUBE_STATE tmpState = getStateOfTheCube(cube);
            if (!isTheCubeBroken(tmpState))
            {
                switchMarkWithTheCube(cube);
            }
        }
    }

    /// <summary>
    /// Plays the knock effect and sound, shows each in-bounds face neighbour, destroys the cube and
    /// decrements the win counter.
    /// </summary>
    private void destroyTheCube(Transform cube)
    {
        playDestroyEffect(cube);
        AudioManager.Instance.makeSoundNoise(SoundsMap.Instance.SoundEffectOfKnockingBlock);

        #region Show the affected cubes

        Transform tempTransform=null;
        // i takes only -1 and +1, so each loop checks the two neighbours on one axis; the bound
        // test keeps edge cubes from indexing outside the grid.
        for (int i = -1; i < 2; i+=2)
        {
            if (minX <= (int)cube.position.x + i && maxX >= (int)cube.position.x + i)
            {
                tempTransform = cubesInstances[(int)cube.position.x + i, (int)(cube.position.y), (int)(cube.position.z)];
                if (null != tempTransform)
                {
                    CubeUtility.showTheCube(tempTransform.gameObject);
                }
            }
        }
        for (int i = -1; i < 2; i += 2)
        {
            if (minY <= (int)cube.position.y + i && maxY >= (int)cube.position.y + i)
            {
                tempTransform = cubesInstances[(int)(cube.position.x), (int)cube.position.y + i, (int)(cube.position.z)];
                if (null != tempTransform)
                {
                    CubeUtility.showTheCube(tempTransform.gameObject);
                }
            }
        }
        for (int i = -1; i < 2; i += 2)
        {
            if (minZ <= (int)cube.position.z + i && maxZ >= (int)cube.position.z + i)
            {
                tempTransform = cubesInstances[(int)(cube.position.x), (int)(cube.position.y), (int)cube.position.z + i];
                if (null != tempTransform)
                {
                    CubeUtility.showTheCube(tempTransform.gameObject);
                }
            }
        }

        #endregion

        // The grid entry is not cleared; after DestroyImmediate it compares equal to null, which
        // is what the null checks elsewhere rely on.
        DestroyImmediate(cube.gameObject);
        RemainingFillingCubes = RemainingFillingCubes - 1;
    }

    private void makeMistakeWithTheCube(Transform cube)
    {
        GameObject handler = new GameObject("Mistake Effect Handler");
        MistakeEffectHandler mistakeHandler = handler.AddComponent<MistakeEffectHandler>();
        mistakeHandler.gameplay = this;
        mistakeHandler.cube = cube;
    }

    /// <summary>
    /// Toggles MARKED with Flag.To.Reversion, stores the new state, then recolours the cube from
    /// the new value: marked colour if now marked, normal colour if not.
    /// </summary>
    private void switchMarkWithTheCube(Transform cube)
    {
        CUBE_STATE tmpState = getStateOfTheCube(cube);
        tmpState = (CUBE_STATE)Flag.setFlag((int)tmpState, (int)CUBE_STATE.MARKED, Flag.To.Reversion);
        setStateOfTheCube(cube, tmpState);
        cube.animation.Play("Block_Mark");
        AudioManager.Instance.makeSoundNoise(SoundsMap.Instance.SoundEffectOfMarkingBlock);
        if (!isTheCubeMarked(tmpState))
        {
            CubeUtility.changeBodyOfTheCube(cube.gameObject, LevelConfig.getCubeNormalColor(), CUBE_TYPE.DEFAULT);
        }
        else
        {
            CubeUtility.changeBodyOfTheCube(cube.gameObject, LevelConfig.getCubeMarkedColor(), CUBE_TYPE.DEFAULT);
        }
    }

    /// <summary>
    /// Moves the next pooled effect to the cube and activates it; after slot 2 the index wraps to
    /// 0, so a fourth knock reuses the first effect.
    /// </summary>
    private void playDestroyEffect(Transform cube)
    {
        DestroyEffect[IndexDestroyEffect].transform.position = cube.position;
        DestroyEffect[IndexDestroyEffect].active = true;
        IndexDestroyEffect++;
        if (IndexDestroyEffect > 2) { IndexDestroyEffect = 0; }
    }

    /// <summary>
    /// One shared instance: a new mistake moves and reactivates the same effect rather than adding
    /// another.
    /// </summary>
    public void playMistakeEffect(Transform cube)
    {
        MistakeEffect.transform.position = cube.position;
        MistakeEffect.active = true;        
    }

    /// <summary>
    /// Same single-instance pattern, placed at the given board's position.
    /// </summary>
    public void playMistakeEffectWithMistakeChanceBoard(Transform board)
    {
        MistakeEffectWithMistakeChanceBoard.transform.position = board.position;
        MistakeEffectWithMistakeChanceBoard.active = true;  
    }

    private bool isTheCubeMarked(CUBE_STATE state)
    {
        return Flag.isFlagsOn((int)state, (int)CUBE_STATE.MARKED);
    }

    private bool isTheCubeAnswer(CUBE_STATE state)
    {
        return Flag.isFlagsOn((int)state, (int)CUBE_STATE.ANSWER);
    }

    private bool isTheCubeBroken(CUBE_STATE state)
    {
        return Flag.isFlagsOn((int)state, (int)CUBE_STATE.BROKEN);
    }

    #endregion

    #region Cubes Functions
    /// <summary>
    /// Truncates the world position to an int index, so a cube at (2.7, 0, 1) reads cell [2, 0, 1].
    /// </summary>
    public CUBE_STATE getStateOfTheCube(Transform cube)
    {
        return CubesStates[(int)cube.transform.position.x, (int)cube.transform.position.y, (int)cube.transform.position.z];
    }

    /// <summary>
    /// Writes the state and returns the assigned value.
    /// </summary>
    public CUBE_STATE setStateOfTheCube(Transform cube, CUBE_STATE state)
    {
        return CubesStates[(int)cube.transform.position.x, (int)cube.transform.position.y, (int)cube.transform.position.z] = state;
    }
    #endregion

    #region Judgement
    /// <summary>
    /// Checks in order: time out, then mistakes used up, then win. The first match disables this
    /// component and the camera, sets the scene's desired state and returns, so a time out in the
    /// same frame as the last cube counts as a loss.
    /// </summary>
    private void judge()
    {
        // Loss only once elapsed time passes the limit; exactly equal still plays.
        if (MaxGameTime - ElapsedGameTime < 0)
        {
            enabled = false;
            CameraManager.enabled = false;
            SceneManager.Desired = LEVEL_STATE.LOSE;
            return;
        }

        if (RemainingMistakeChances < 0)
        {
            enabled = false;
            CameraManager.enabled = false;
            SceneManager.Desired = LEVEL_STATE.LOSE;
            return;
        }

        // Win: the play time is logged under the level's ID before the result is set.
        if (RemainingFillingCubes <= 0)
        {
            int levelID = LevelMap.getLevelID(LevelInfo.Mode, LevelInfo.Level);
            UBMManager.Instance.logGameplayTime(levelID, PassTime);

            // For the perfect modes the mistake count is set to 3 before the win state is set.
            if (LevelInfo.Mode == GAME_MODE.PERFECT)
            {
                RemainingMistakeChances = 3;
            }
            if (LevelInfo.Mode == GAME_MODE.LOTTERY&&LevelInfo.Lottery==LOTTERY_TYPE.TIMEPERFECT||LevelInfo.Lottery==LOTTERY_TYPE.PERFECT)
            {
                RemainingMistakeChances = 3;
            }
            // Rating is attempted after the scene is told to show the win.
            enabled = false;
            CameraManager.enabled = false;
            SceneManager.Desired = LEVEL_STATE.WIN;
            RatingManager.Instance.tryToRating(levelID);
            return;
        }
    }
    #endregion

}
