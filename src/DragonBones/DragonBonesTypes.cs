/*
 * Declares the DragonBones enums, the IAnimatable contract and a generic listener delegate.
 * Several enums reserve -1 for None, and OutCode uses separate bits so that its codes can be
 * combined.
 */
namespace DragonBones
{
    public enum ActionType
    {
        None = -1,
        Play = 0,
    }

    public enum AnimationFadeOutMode
    {
        None = 0,
        SameLayer = 1,
        SameGroup = 2,
        SameLayerAndGroup = 3,
        All = 4,
    }

    public enum ArmatureType
    {
        None = -1,
        Armature = 0,
        MovieClip = 1,
        Stage = 2,
    }

    internal enum BoneTransformDirty
    {
        None = 0,
        Self = 1,
        All = 2,
    }

    public enum BoundingBoxType
    {
        None = -1,
        Rectangle = 0,
        Ellipse = 1,
        Polygon = 2,
    }

    public enum DisplayType
    {
        None = -1,
        Image = 0,
        Armature = 1,
        Mesh = 2,
        BoundingBox = 3,
    }

    public interface IAnimatable
    {
        void AdvanceTime(float passedTime);

        WorldClock clock
        {
            get;
            set;
        }
    }

    public delegate void ListenerDelegate<T>(string type, T eventObject);

    /// <summary>
    /// Left, Right, Top and Bottom are distinct bits, so one value can hold, for example, Left |
    /// Top = 5, while InSide is zero.
    /// </summary>
    internal enum OutCode
    {
        InSide = 0,
        Left = 1,
        Right = 2,
        Top = 4,
        Bottom = 8,
    }

    internal enum TweenType
    {
        None = 0,
        Once = 1,
        Always = 2,
    }
}
