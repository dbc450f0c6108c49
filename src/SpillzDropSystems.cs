/// <summary>
/// A class containing enums for the Systems List and the Services List. These change between projects.
/// NEVER Change the order of the systems, add new entries at the end of their respective enums or you will break the save file.
/// </summary>
public class SpillzDropSystems {

    /// <summary>
    /// Values are saved as numbers, so existing values must not change. Apollo_SERVER is fixed at
    /// 37, which makes MAX_SYSTEMS 38.
    /// </summary>
    public enum Systems {
        Apollo_SERVER = 37,

        MAX_SYSTEMS,
    }
}
