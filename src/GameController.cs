/*
 * Runs the rescue session. It places a person and a single guarding robot at spawn slots and gives
 * the robot its target when the player comes near. It also counts the rescues that pickup triggers
 * report. Free mode (Constant mode 0) keeps a saved total in PlayerPrefs and respawns at a random
 * humanPos slot. Level mode walks through the children of the chosen level's newHumanPos entry in
 * order until all are rescued, then rates the level by remaining petrol, records stars and
 * progress, and freezes time until a menu or restart button resets it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{   
    /// <summary>
    /// Set in Start from Constant.getReward; when true, each rescue shows FullHp and reports state
    /// 0.
    /// </summary>
    public bool bReward = false;
    /// <summary>
    /// Index of the humanPos slot last passed to CreateHumanOnPos; free mode hides that slot after
    /// a rescue.
    /// </summary>
    int curhuman = 0;

    [SerializeField] private GameObject[] humanPos;
    [SerializeField] private Transform trans;
    [SerializeField] private GameObject humanPref;
    [SerializeField] private GameObject robotPref;
    [SerializeField] private Text savedText;
    [SerializeField] private GameObject gameOverPanel;
    private GameObject robot = null;
    /// <summary>
    /// Latch so that LateUpdate gives the robot its opponent only once; it is reset whenever a new
    /// robot is spawned.
    /// </summary>
    public bool isRobotAttacked = false; 
    private int savedPeople = 0;   
    public GameObject sound;
    [SerializeField] private GameObject FullHp;
    [SerializeField] private GameObject FullHpBtn;
    [SerializeField] private GameObject[] newHumanPos;

    int curLevel; //当前关卡
    int targetNum; //目标人数
    int saveNum = 0; //救出人数

    [SerializeField] private GameObject[] arrowObj;
    [SerializeField] private GameObject winDialog;
    [SerializeField] private GameObject[] starts;

    [SerializeField] private GameObject[] teach;

    public int nChangePlayerNum = -1;
    void Awake()
    {
        // A missing sound key reads as 0, so sound starts paused until the player turns it on; the
        // sprite set here is what ChangeSound later reads as the current state.
        if (PlayerPrefs.GetInt("sound") == 1) {
            AudioListener.pause = false;
            sound.GetComponent<Image>().sprite = Resources.Load("GUI/sound", typeof(Sprite)) as Sprite;
        } else {
            AudioListener.pause = true;
            sound.GetComponent<Image>().sprite = Resources.Load("GUI/sound off", typeof(Sprite)) as Sprite;
        }
    }

    // Use this for initialization
    void Start()
    {
        if (Constant.instance.mode == 0) {
            if (PlayerPrefs.HasKey("savedPeople")) {
                savedPeople = PlayerPrefs.GetInt("savedPeople");
            }
            savedText.text = "拯救了 " + savedPeople + " 人";
            CreateHumanOnPos(0);

            teach[1].SetActive(true);
        } else {
            savedText.text = string.Empty;
            addHuman();

            //关卡1 第一个引导
            if (Constant.instance.chooseLevel == 1) {
                teach[0].SetActive(true);
            }//关卡> 1 第二个引导
            else {
                teach[1].SetActive(true);
            }
        }

        bReward = Constant.instance.getReward();
        if (bReward) {
            FullHpBtn.SetActive(true);
        } else {
            FullHpBtn.SetActive(false);
        }
        //状态>:0恢复体力;1男性出现;2界面出现;3关卡结束
        Constant.instance.changeState(2);
               
    }

    // 随机暂停时间
    IEnumerator GamePause() {
        // The int overload excludes the upper bound, so the wait is 60 to 119 seconds; the loop
        // then redraws until it finds an inactive slot among indices 0 to 9.
        var pause = Random.Range(60, 120);
        yield return new WaitForSeconds(pause);
        
        int i;
        do {
            i = Random.Range(0, 10);
        } while(humanPos[i].activeSelf);

        CreateHumanOnPos(i);
    }

    public void CreateHumanOnPos(int i) {
        Debug.Log("CreateHumanOnPos"+i);

        curhuman = i;

        // Nothing spawns once three active objects tagged Man exist, though curhuman has already
        // been updated.
        if (CheckCountOfPeople() < 3)
        {
            humanPos[i].SetActive(true);

            GameObject man = Instantiate(humanPref, humanPos[i].transform);
            man.transform.localPosition = humanPos[i].transform.Find("ManPos").transform.localPosition;
            man.transform.localRotation = humanPos[i].transform.Find("ManPos").transform.localRotation;

            man.name = "Man";

            // Unity's overloaded null check also treats a destroyed robot as null, so a new robot
            // spawns only after the old one is gone.
            if (robot == null)
            {
                robot = Instantiate(robotPref, humanPos[i].transform);
                robot.transform.localPosition = humanPos[i].transform.Find("RobotPos").transform.localPosition;
                robot.transform.localRotation = humanPos[i].transform.Find("RobotPos").transform.localRotation;
                robot.name = "Robot";
                isRobotAttacked = false;
            }
        }
    }

    void LateUpdate()
    {
        if(robot != null && !isRobotAttacked)
        {
            float dist = Vector3.Distance(robot.transform.position, trans.position);
            // Within 50 units of trans, the robot is given trans as its opponent.
            if(dist < 50.0f)
            {
                robot.GetComponent<Robot>().SetOpponent(trans);
                isRobotAttacked = true;
            }
        }        
    }

    public bool IsRobotDead()
    {      
        if(robot == null)
        {
            return true;
        }

        return false;
    }

    public void AddSavedPeople()
    {   
        if (Constant.instance.mode == 0) {
            //宠物模式
            savedPeople += 1;
            savedText.text = "拯救了 " + savedPeople + " 人";
            PlayerPrefs.SetInt("savedPeople", savedPeople);
            PlayerPrefs.Save();            

            //完成一次刷新体力
            if (bReward) {
                FullHp.SetActive(true);
                Constant.instance.changeState(0);
            }

            //箭头1出现
            //非关卡出现
            for (var i=0; i<arrowObj.Length; i++) {
                if (arrowObj[i]) {
                    arrowObj[i].gameObject.SetActive(true);
                }
            }

            // The next random draw may pick this same slot, in which case CreateHumanOnPos
            // reactivates it.
            humanPos[curhuman].SetActive(false);

            int next = Random.Range(0, 10);
            CreateHumanOnPos(next);            
        } else {        
            // 关卡模式
            savedText.text = string.Empty;

            // Hides the slot just rescued, then advances. In a level with three slots, the third
            // rescue makes saveNum 3, which equals targetNum and wins the level.
            newHumanPos[curLevel].gameObject.transform.GetChild(saveNum).gameObject.SetActive(false);
            saveNum ++;
            if (saveNum < targetNum) {                
                addHuman();                              
                //箭头1出现
                for (var i=0; i<arrowObj.Length; i++) {
                    if (arrowObj[i]) {
                        arrowObj[i].gameObject.SetActive(true);
                    }
                }
                //完成一次刷新体力
                if (bReward) {
                    FullHp.SetActive(true);
                    Constant.instance.changeState(0);
                }
            } else {
                //游戏胜利
                Debug.Log("游戏胜利");
                levelWin();
            }

        }

        
    }

    int CheckCountOfPeople()
    {
        // FindGameObjectsWithTag returns only active objects, so inactive people are not counted.
        return GameObject.FindGameObjectsWithTag("Man").Length;
    }

    public void GameOver()
    {
        if (robot != null) {
            Destroy(robot);
        }        
        
        FindObjectOfType<PetrolController>().BlockUser();        
        
        gameOverPanel.SetActive(true);
        // Free mode shows its saved total, level mode the rescues made in this level.
        gameOverPanel.transform.GetChild(0).GetComponent<Text>().text = "拯救了 "+(Constant.instance.mode == 0 ? savedPeople : saveNum)+" 人";
        //游戏结束
        Debug.Log("insert 游戏结束");
        Constant.instance.changeState(3);
    }
    //打开声音
    public void openSound() {
        // Resumes audio only if the stored preference is on, so resuming after closeSound never
        // overrides the player's mute.
        if (PlayerPrefs.GetInt("sound") == 1) {
            AudioListener.pause = false;            
        }       

    }
    //关闭声音
    public void closeSound() {
        AudioListener.pause = true;    
    }

    public void ChangeSound() {
        Debug.Log("ChangeSound");
        // 如果之前是打开情况
        if (sound.GetComponent<Image>().sprite == Resources.Load("GUI/sound", typeof(Sprite)) as Sprite) 
        {
            PlayerPrefs.SetInt("sound", 0);
            AudioListener.pause = true;
            sound.GetComponent<Image>().sprite = Resources.Load("GUI/sound off", typeof(Sprite)) as Sprite;
            
        } else if (sound.GetComponent<Image>().sprite == Resources.Load("GUI/sound off", typeof(Sprite)) as Sprite)     
        {
            PlayerPrefs.SetInt("sound", 1);
            AudioListener.pause = false;
            sound.GetComponent<Image>().sprite = Resources.Load("GUI/sound", typeof(Sprite)) as Sprite;
        }        
    }

    //关卡中引导：出现救人人数
    public void addHuman() {
        // chooseLevel indexes newHumanPos directly. Each child of that entry is one slot holding
        // ManPos and RobotPos, and the child count is the level's rescue target.
        curLevel = Constant.instance.chooseLevel;

        newHumanPos[curLevel].SetActive(true);

        targetNum = newHumanPos[curLevel].gameObject.transform.childCount;
        newHumanPos[curLevel].gameObject.transform.GetChild(saveNum).gameObject.SetActive(true);

        GameObject man = Instantiate(humanPref, newHumanPos[curLevel].gameObject.transform.GetChild(saveNum).gameObject.transform);
        man.transform.localPosition = newHumanPos[curLevel].gameObject.transform.GetChild(saveNum).gameObject.transform.Find("ManPos").transform.localPosition;
        man.transform.localRotation = newHumanPos[curLevel].gameObject.transform.GetChild(saveNum).gameObject.transform.Find("ManPos").transform.localRotation;

        man.name = "Man";

        if (robot == null) {
            robot = Instantiate(robotPref, newHumanPos[curLevel].gameObject.transform.GetChild(saveNum).gameObject.transform);
            robot.transform.localPosition = newHumanPos[curLevel].gameObject.transform.GetChild(saveNum).gameObject.transform.Find("RobotPos").transform.localPosition;
            robot.transform.localRotation = newHumanPos[curLevel].gameObject.transform.GetChild(saveNum).gameObject.transform.Find("RobotPos").transform.localRotation;
            robot.name = "Robot";
            isRobotAttacked = false;
        }
 
        Debug.Log("关卡数：" + curLevel + "目标数量：" + targetNum + "已完成数量：" + saveNum);
    }

    //关卡目标完成
    public void levelWin() {
        winDialog.SetActive(true);

        //关卡得分
        int stars = 0;
        // Stars come from remaining petrol on the fuel bar's 0..1 scale: 0.7 or more gives 3, 0.3
        // to below 0.7 gives 2, and anything lower gives 1, so a petrolNum of 0.45 earns 2 stars.
        if (Constant.instance.petrolNum >= 0.7f) {
            stars = 3;
        } else if (Constant.instance.petrolNum < 0.7f && Constant.instance.petrolNum >= 0.3f) {
            stars = 2;
        } else {
            stars = 1;
        }

        //存储
        PlayerPrefs.SetInt("stars"+Constant.instance.chooseLevel, stars);
        //显示星星
        for (var i=0; i<stars; i++) {
            starts[i].gameObject.SetActive(true);
        }

        //最高关卡记录
        int currentPass = PlayerPrefs.GetInt("passLevel",1);
        if (currentPass == Constant.instance.chooseLevel) {
            PlayerPrefs.SetInt("passLevel", currentPass+1);
        }

        //暂停游戏
        Time.timeScale = 0f;
        //状态<3>：关卡通关
        Constant.instance.changeState(3);        
    }

    //返回选关界面
    public void backToMenu() {
        winDialog.SetActive(false);
        // levelWin set timeScale to 0, and timeScale is global, so it must be restored before
        // loading or the next scene stays frozen.
        Time.timeScale = 1f;
        SceneManager.LoadScene("menu");
    }
    //重新开始
    public void restart() {
        winDialog.SetActive(false);
        Time.timeScale = 1f;
        SceneManager.LoadScene("transformer");
    }

}
