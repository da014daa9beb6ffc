/*
 * Maps a numeric update mode to VersionUpdateMode, e.g. 1 gives Automatic and 2 Manual, while any
 * undefined number such as 3 gives NoUpdate.
 */
using System;

namespace Domain.BL.AppliVersion
{
    static class VersionUpdateModeFactory
    {
        /// <summary>
        /// VersionUpdateModeを生成する
        /// </summary>
        /// <param name="value">更新モード番号</param>
        /// <returns>VersionUpdateMode</returns>
        public static VersionUpdateMode Create(int value)
        {
            if (Enum.IsDefined(typeof(VersionUpdateMode), value) == false)
            {
                return VersionUpdateMode.NoUpdate;
            }

            return (VersionUpdateMode)value;
        }
    }
}
