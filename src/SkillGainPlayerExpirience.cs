/*
 * Produces the skill text with a percentage of Procent multiplied by level. Below level 5, an
 * unlocked skill also lists the next level's figure, and a locked one lists only the GetNextLevel
 * value.
 */
using UnityEngine;
using I2.Loc;
using CodeStage.AntiCheat.ObscuredTypes;



public class SkillGainPlayerExpirience : SkillBase {
    public ObscuredFloat Procent = 0.02f;

    private string GetLocalizationBylevel(int level)
    {
        var text = Description;
        // For example, with Procent 0.02, level 4 gives 0.08, which shows as about 8%.
        text += " <color=yellow>" + (GetProcentByLevel(level) * 100f) + "</color>%";

        return text;
    }

    public override string GetLocalizedDescription()
    {
        var level = 0;
        var description = string.Empty;

        if (!Unlocked)
        {
            level = GetNextLevel();

            description = GetLocalizationBylevel(level);
            return description;
        }

        level = Level;
        description = GetLocalizationBylevel(level);

        // Level 5 is the clamp ceiling of GetNextLevel, so nothing is appended there.
        if (Level != 5)
        {
            description += GetNewLine(2) + GetLocalizedNewLevel() + ":" + GetNewLine(2) + GetLocalizationBylevel(GetNextLevel());
        }

        return description;
    }

    //return skill procent based on skill level (powerup or something else)
    public float GetProcentByLevel(int level)
    {
        return Procent * level;
    }


}
