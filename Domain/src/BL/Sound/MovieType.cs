/*
 * FieldName gives each movie value its bundled file path, relative to the app's resources.
 */
using Core.Attributes;

namespace Domain.BL.Sound
{
    /// <summary>
    /// VideoPlayable使用時に再生するムービーファイルパスの指定用enum
    /// </summary>
    public enum MovieType
    {
        [FieldName("Movie/opmv.mp4")]
        Opening,
    }
}
