/***************************************************************
 * 多國語言相關。
 **************************************************************/

namespace GSensorSwitch
{
    /// <summary>
    /// 多國語言化類別。
    /// </summary>
    public class LocalizedStrings
    {
        /// <summary>
        /// 建構函式。
        /// </summary>
        public LocalizedStrings()
        {
        }

        /// <summary>
        /// 取得多國語言具現。
        /// </summary>
        /// <value>
        /// 具現的多國語言。
        /// </value>
        public Resource Resource
        {
            get
            {
                return res;
            }
        }

        /// <summary>
        /// Created once and shared by every LocalizedStrings instance; Resource's constructor is
        /// internal, so only this assembly can create one.
        /// </summary>
        private static Resource res = new Resource();
    }
}
