/*
 * On Start, hands itself to each SkillBase that FindObjectsOfType finds active in the scene,
 * through Initialize. Skills then report increases and failed increases back, and each report
 * becomes an analytics event in category Skills, with the skill's ID as the label.
 */
using UnityEngine;

namespace Logic
{
    /// <summary>
    /// Initializes every skill in the scene and reports skill increases to analytics.
    /// </summary>
    public class SkillSystem : MonoBehaviour
    {
        void Start()
        {
            foreach (SkillBase skill in FindObjectsOfType<SkillBase>())
            {
                skill.Initialize(this);
            }
        }

        public void OnSkillIncresed(SkillBase skill)
        {
            SendEvent("Increase", skill);
        }

        public void OnSkillIncreseFailed(SkillBase skill)
        {
            SendEvent("IncreaseFailed", skill);
        }

        private void SendEvent(string action, SkillBase skill)
        {
            // When the analytics instance is null the event is dropped, not queued.
            if (AndroidGoogleAnalytics.instance != null)
            {
                AndroidGoogleAnalytics.instance.SendEvent("Skills", action, skill.GetID());
            }
        }
    }
}
