/*
 * Plays the short sequence shown after a collection item is won. The matching item is shown in
 * front of the camera, slides back to its slot, and reappears with effects and a sound; finally
 * the play label is moved into place. Update runs a step counter from 1 to 5. In each step, the
 * first frame does the setup and sets initStep, later frames count down that step's timer, and
 * then initStep is cleared and step advances. The item is picked from the objects tagged TOPIC
 * using CollectionInfo.DemoID, and the component destroys its own GameObject when the sequence
 * ends.
 */
using UnityEngine;

public class CollectionOnWin : MonoBehaviour
{
    /// <summary>
    /// The item's slot position and rotation, saved in step 1 so that step 2 can return it exactly
    /// there.
    /// </summary>
    Vector3 originPosition;
    Vector3 originRotation;
    Vector3 targetPosition;
    Vector3 targetRotation;

    GameObject demo;
    public GameObject demoEffect;

    /// <summary>
    /// Starts at 0. Start moves it to 1, and each step increments it once when it finishes.
    /// </summary>
    int step;
    bool initStep;

    /// <summary>
    /// Countdown timers in seconds. They are decremented in place and never reset, so the sequence
    /// runs only once.
    /// </summary>
    float timeOfDemoInFront = 0.5f;
    /// <summary>
    /// Velocity per second, computed in step 2 so the item covers the whole way home in
    /// timeOfMakingDemoHome seconds.
    /// </summary>
    Vector3 deltVector3PerSecond;
    float timeOfMakingDemoHome = 0.35f;
    float delayToShowDemoInBack = 0.15f;
    float delayToShowTapToContinue = 0.5f;

    void Start()
    {
        GameObject btnBack = GameObject.Find("Btn_Back");
        // GameObject.Find returns null when no active Btn_Back exists, and this line then throws,
        // so the scene must contain it.
        btnBack.SetActiveRecursively(false);

        // 5*0.6 places the item at (0, 3, -10) while it is shown in front.
        targetPosition = new Vector3(0, 5*0.6f, -10);
        targetRotation = new Vector3(0, 0, 0);
        this.step++;
    }

    void Update()
    {
        if (1 == this.step)
        {
            if (false == this.initStep)
            {
                this.demoEffect.active = true;

                int demoID = CollectionInfo.DemoID;
                // Colliders on all topic objects are switched off first, so no item can be tapped
                // during the sequence.
                GameObject[] topics = GameObject.FindGameObjectsWithTag("TOPIC");
                foreach (GameObject item in topics)
                {
                    item.GetComponentInChildren<Collider>().enabled = false;
                }
                foreach (GameObject item in topics)
                {
                    // Names must carry a numeric id after their first two characters, because
                    // int.Parse throws on any other name. A matching object must also exist, since
                    // the following lines use this.demo without a null check.
                    string topicID = item.name.Substring(2);
                    if (demoID == int.Parse(topicID))
                    { 
                        this.demo = item; 
                        this.originPosition = item.transform.position; 
                        this.originRotation = item.transform.localRotation.eulerAngles; 
                        break;
                    }
                }
                // Once wrap mode makes the item's animation play a single time instead of looping.
                if (null != this.demo.animation)
                { this.demo.transform.animation.wrapMode = WrapMode.Once; }

                DemoUtility.autoDemo(this.demo);

                this.demo.transform.position = this.targetPosition;
                this.demo.transform.rotation = Quaternion.Euler(this.targetRotation);

                this.initStep = true;                
            }
            else
            {
                this.timeOfDemoInFront -= Time.deltaTime;
                if (this.timeOfDemoInFront <= 0)
                {
                    this.initStep = false;
                    this.step++;
                }                
            }            
        }
        else if (2 == this.step)
        {
            if (false == this.initStep)
            { 
                GameObject.Find("Vfx_GameCollection").active = false;

                // For example, moving from (0, 3, -10) to a slot at (2, 0, 0) over 0.35 s gives
                // about (5.71, -8.57, 28.57) per second.
                float deltX = (this.originPosition.x - this.demo.transform.position.x) / this.timeOfMakingDemoHome;
                float deltY = (this.originPosition.y - this.demo.transform.position.y) / this.timeOfMakingDemoHome;
                float deltZ = (this.originPosition.z - this.demo.transform.position.z) / this.timeOfMakingDemoHome;
                this.deltVector3PerSecond = new Vector3(deltX, deltY, deltZ);
                this.initStep = true; 
            }
            else
            {
                Vector3 position = this.demo.transform.position;
                position = position + this.deltVector3PerSecond*Time.deltaTime;

                this.demo.transform.position = position;

                // Frame steps rarely land exactly on zero, so the last frame can overshoot; the
                // position is therefore snapped to originPosition below.
                this.timeOfMakingDemoHome -= Time.deltaTime;
                if (this.timeOfMakingDemoHome <= 0)
                {
                    // Hides the item itself and its direct children only; deeper descendants keep
                    // their renderers.
                    foreach(Transform child in demo.transform)
                    {
                        if (child.renderer != null) {child.renderer.enabled = false;}
                    }
                    if (demo.renderer != null) {demo.renderer.enabled = false;}
                    this.demo.transform.rotation = Quaternion.Euler(this.originRotation);
                    this.demo.transform.position = this.originPosition;                    

                    GameObject vfx = Resources.Load("Prefab/Vfx/Vfx_CollectionHint_P", typeof(GameObject)) as GameObject;
                    vfx = Instantiate(vfx) as GameObject;
                    Vector3 vfxPosition = this.demo.transform.position;
                    // Places the hint effect at the bottom of the collider by subtracting half its
                    // height. The collider must be a BoxCollider, otherwise the cast yields null.
                    vfxPosition.y -= (this.demo.collider as BoxCollider).size.y / 2;
                    vfx.transform.position = vfxPosition;
                    this.initStep = false;
                    this.step++;
                }                
            }
        }
        else if (3 == this.step)
        {
            // This step has no setup. The first frame only marks it as started, so the 0.15 s wait
            // begins on the next frame.
            if (false == this.initStep)
            { this.initStep = true; }
            else
            {
                this.delayToShowDemoInBack -= Time.deltaTime;
                if (this.delayToShowDemoInBack <= 0)
                {
                    this.initStep = false;
                    this.step++;
                }                
            }
        }
        else if (4 == this.step)
        {
            if (false == this.initStep)
            {
                GameObject vfx = Resources.Load("Prefab/Vfx/Vfx_CollectionObj_p", typeof(GameObject)) as GameObject;
                vfx = Instantiate(vfx) as GameObject;
	            vfx.transform.position = this.demo.transform.position;  
                AudioManager.Instance.makeSoundNoise(SoundsMap.Instance.SoundEffectWhenGettingTopicOnCollection);

                foreach(Transform child in demo.transform)
                {
                    if (child.renderer != null) {child.renderer.enabled = true;}
                }
                if (demo.renderer != null) {demo.renderer.enabled = true;}
                if (null != this.demo.animation)
                { this.demo.transform.animation.wrapMode = WrapMode.Once; }

                // Removing SelfRotation stops the item spinning, and DestroyImmediate removes the
                // component within this frame.
                SelfRotation selfRotation = this.demo.GetComponent<SelfRotation>();
                if (null != selfRotation) { DestroyImmediate(selfRotation); }

                this.initStep = true;
            }
            else
            {
                this.delayToShowTapToContinue -= Time.deltaTime;
                if (this.delayToShowTapToContinue <= 0)
                {   
                    this.initStep = false;
                    this.step++;
                }                
            }            
        }
        else if (5 == this.step)
        {
            if (false == this.initStep)
            { 
                GameObject posObj = GameObject.Find("Tex_Play_Gameplay_Position"); 
                GameObject textObj = GameObject.Find ("Tex_Play_Gameplay");
                textObj.transform.position = posObj.transform.position;
                DestroyImmediate(posObj);

                // Destroying the GameObject also removes this component, which ends the Update
                // loop, so step 5 never advances.
                DestroyImmediate(this.gameObject); 
            }
        }
    }
}
