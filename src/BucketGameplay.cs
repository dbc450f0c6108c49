/*
 * Registers the two gameplay save keys, the tutorial flag and the unlocked level, against this
 * bucket, which reports its own bucket key.
 */
using System.Collections.Generic;
using Core.Localisation;
using Core.Utils;

public class BucketGameplay : BucketBase {

    const string BUCKET_KEY = "BUCKET_GAMEPLAY";

    public const string TUTORIAL_PLAYED = "tutorial_played";
    public const string UNLOCKED_LEVEL = "unlocked_level";

    /// <summary>
    /// Dictionary.Add throws if any bucket has already registered either key.
    /// </summary>
    public override void AddKeys(Dictionary<string, BucketBase> keyBucketDict) {
        keyBucketDict.Add(TUTORIAL_PLAYED, this);
        keyBucketDict.Add(UNLOCKED_LEVEL, this);
    }

    public override string GetBucketKey() {
        return BUCKET_KEY;
    }

}
