/*
 * Serializable record holding a load combination's name, category and Draw flag.
 */
using System;

namespace PTReportGenerator
{
    [Serializable]
    public class CLoadCombination
    {
        public bool Draw= false;
        public string Name = "";
        public string Category = "";
    }
}
