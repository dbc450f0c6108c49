/*
 * Save manager that adds the gameplay bucket after the base buckets. Instance returns the shared
 * save manager cast to this type.
 */
using Core.Utils;
using Kanga.Utils;

public class SpillzDropSaveManager : KangaSaveDataManager {

    public static SpillzDropSaveManager Instance {
        get {
            return SaveDataManager.GetTypedInstance<SpillzDropSaveManager>();
        }
    }

    protected override void CreateBuckets() {
        base.CreateBuckets();
        AddBucket(new BucketGameplay(), false);
    }

}
