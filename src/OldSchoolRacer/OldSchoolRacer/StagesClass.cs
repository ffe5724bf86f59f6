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

        public void SetLevels(string path1, string path2, string path3, string path4, string path5)
        {
            LevelPath = new List<string>();
            LevelPath.Add(path1);
            LevelPath.Add(path2);
            LevelPath.Add(path3);
            LevelPath.Add(path4);
            LevelPath.Add(path5);
        }
    }
}
