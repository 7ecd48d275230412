using UnityEngine;
using System;
using I2.Loc;
using CodeStage.AntiCheat.ObscuredTypes;
using Logic;

[Serializable]
public class SkillBase : MonoBehaviour {
    /// <summary>
    /// SAVE_STRING is a prefix of SAVE_LEVEL_STRING, so for id "X" the keys are "SKILL_X" and
    /// "SKILL_LEVEL_X".
    /// </summary>
    private const string SAVE_STRING = "SKILL_";
    private const string SAVE_LEVEL_STRING = "SKILL_LEVEL_";
    public string _description;
    public string _id;
    public Sprite _icon;

    private bool _isInitialized;

    private SkillSystem _skillSystem;

    private string _chachedName;
    private string _chachedDescription;

    public ObscuredInt _cost = 1;

    private ObscuredBool _unlocked = false;
    private ObscuredInt _level = 0;

    #region Properties
    /// <summary>
    /// If skill system is missed managers will crash with null reference
    /// </summary>
    private SkillSystem SkillSystem
    {
        get
        {
            if (_skillSystem == null)
            {
                throw new NullReferenceException("No skill system founded!");
            }
            return _skillSystem;
        }
        set { _skillSystem = value; }
    }

    public string Name
    {
        get
        {
            // The name is cached after the first lookup, so a later change of language does not
            // refresh it.
            if (string.IsNullOrEmpty(_chachedName))
            {
                if (string.IsNullOrEmpty(_id))
                {
                    throw new NullReferenceException("No description for skill: " + _id);
                }
                _chachedName = ScriptLocalization.Get(_id);
            }
            return _chachedName;
        }
    }

    protected string Description
    {
        get
        {
            if (string.IsNullOrEmpty(_chachedDescription))
            {
                if (string.IsNullOrEmpty(_description))
                {
                    throw new NullReferenceException("No description for skill: " + _id);
                }
                _chachedDescription = ScriptLocalization.Get(_description);
            }
            return _chachedDescription;
        }
    }

    public ObscuredBool Unlocked
    {
        get { return _unlocked; }
        set
        {
            _unlocked = value;
            OnLockedChanged(_unlocked);
        }
    }

    private void LoadUnlockStatus()
    {
        var savedString = SAVE_STRING + _id;
        // Unlocked only means the key exists; its stored bool value is never read.
        _unlocked = ObscuredPrefs.HasKey(savedString);
    }

    public void DeleteLastSavedData()
    {
        if (ObscuredPrefs.HasKey(SAVE_STRING + _id))
        {
            ObscuredPrefs.DeleteKey(SAVE_STRING + _id);
        }
        if (ObscuredPrefs.HasKey(SAVE_LEVEL_STRING + _id))
        {
            ObscuredPrefs.DeleteKey(SAVE_LEVEL_STRING + _id);
        }
    }

    private void SaveSkill()
    {
        // Deletes both keys before writing, so a crash between the steps can lose the saved
        // progress.
        DeleteLastSavedData();
        ObscuredPrefs.SetBool(SAVE_STRING + _id, true);
        ObscuredPrefs.SetInt(SAVE_LEVEL_STRING + _id, Level);
    }

    protected virtual void OnLockedChanged(bool newValue)
    {
        if (newValue)
        {
            OnUnlocked();
        }
        else
        {
            OnLocked();
        }

    }

    protected virtual void OnUnlocked()
    {

    }

    protected virtual void OnLocked()
    {

    }

    public ObscuredInt Level
    {
        get { return _level; }
        private set 
        {
            _level = value; 

            // A positive level forces the unlock, which fires OnUnlocked before the save.
            if(_level>0 && Unlocked == false)
            {
                //check if locked, one bug becase SKILL on lsit become free when their level come to 0 if it was unluck
                Unlocked = true;
            }

            // Every level assignment writes both keys at once.
            SaveSkill();
        }
    }

    private void LoadSkillLevel()
    {
        var savedString = SAVE_LEVEL_STRING + _id;
        // Unlocked is assigned to the backing field directly, so OnLockedChanged does not fire on
        // load.
        _unlocked = ObscuredPrefs.HasKey(savedString);
        _level = ObscuredPrefs.GetInt(savedString);
    }
    #endregion

    public void Initialize(SkillSystem skillSystem)
    {
        // Runs once; later calls keep the first SkillSystem.
        if (_isInitialized)
        {
            return;
        }

        this.SkillSystem = skillSystem;
        LoadUnlockStatus();
        // The level is only loaded for unlocked skills; locked ones stay at 0.
        if (Unlocked)
        {
            LoadSkillLevel();
        }

        DontDestroyOnLoad(gameObject);

        _isInitialized = true;
    }

    public string GetID()
    {
        return _id;
    }

    //Check is skill increased have level and etc 
    public virtual string GetLocalizedDescription()
    {
        return Description;
    }

    public string GetLocalizedName()
    {
        return Name;
    }

    public bool CanIncreseNextLevel()
    {
        if (!_isInitialized)
        {
            Debug.LogError("Skill isn initialized yet, may problems: "+_id);
            return false;
        }

        //in this case and someone want to increase, we say no, becase it skill is on last hidden level and we dont wannt show them this skill in list 
        //becase our skill have 0 level and we will just use Mathf.Clamp, but we must to restrict to increase skill to 0-1 level
        if (GetNextNoClampedLevel() > 5)
        {
            return false;
        }

        return true;
    }

    //Return no clped level
    private int GetNextNoClampedLevel()
    {
        var nextLevel = _level + 1;
        return nextLevel;
    }

    //Increse to one next level
    public int GetNextLevel(int increment = 0)
    {
        // Clamped to 1..5, so level 0 gives 1, and level 5 still gives 5.
        var nextLevel = Mathf.Clamp(_level + 1 + increment, 1, 5);
        return nextLevel;
    }

    //Main method that processing increasing
    public void IncreseSkill()
    {
        var isSuccessed = false; //For Analityc flag

        //if skill unlocked, we increse it
        if (Unlocked)
        {
            //Check is skill can increse to next level
            if (CanIncreseNextLevel()) //all checking is alredy here 
            {
                // Unlocked skills rise one level, up to 5; past that the attempt counts as failed.
                IncrementSkillLevel();
                isSuccessed = true;
            }
        }
        else
        {
            // Unlocking always succeeds and sets level 1; there is no cost check here.
            UnlockSkill();
            isSuccessed = true; ;
        }

        //For analitic
        if (isSuccessed)
        {
            OnIncreseSkillSuccess();
        }
        else
        {
            OnIncreseSkilLFailed();
        }
    }
    //Check - can user increse the skill
    private bool HasPointForIncrement(int money)
    {
        // Enough means money is at least _cost; e.g. 1 coin meets the default cost of 1.
        return money >= _cost;
    }

    //This functions send event to Analityc if was success or failed
    #region Analytic

    private void OnIncreseSkillSuccess()
    {
        Debug.Log("On Increse Level Succes");
        // Throws if Initialize has not given a SkillSystem, because the property getter refuses
        // null.
        SkillSystem.OnSkillIncresed(this);
    }

    private void OnIncreseSkilLFailed()
    {
        Debug.Log("On Increse Level FAILED");
        SkillSystem.OnSkillIncreseFailed(this);
    }
    #endregion

    [Obsolete]
    public void UnlockSkill()
    {
        // Unlocking is done through the Level setter, which also saves.
        Level = 1; //after this mathod automaticlly will set flag Unlocked to true
    }


    [Obsolete]
    public void IncrementSkillLevel()
    {
        Level = GetNextLevel();
    }

    //Make new line string
    protected virtual string GetNewLine(int count = 1)
    {
        var newLine = string.Empty;
        for (int i = 0; i < count; i++)
        {
            newLine += "\n";
        }
        return newLine;
    }

    protected string GetLocalizedNewLevel()
    {
        var newLevel = "<color=grey>" + ScriptLocalization.Get("NextLevel") + ":</color>";
        return newLevel;
    }
    
}
