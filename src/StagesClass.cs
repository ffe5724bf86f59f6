/*
 * Describes a stage by its name and base name, along with the paths of its levels.
 */
using System.Collections.Generic;

namespace The_Gravity_Effect_2_The_Rise_Of_The
{
    public class StagesClass
    {
        public List<string> LevelPath;
        public string BaseName;
        public string StageName;

        public StagesClass(string stage_name, string base_name)
        {
            StageName = stage_name;
            BaseName = base_name;
        }

        /// <summary>
        /// Replaces LevelPath with a new list copied from paths; LevelPath stays null until this is
        /// called.
        /// </summary>
        public void SetLevels(string[] paths)
        {
            LevelPath = new List<string>(paths);
        }
    }
}
