/*
 * Singleton that loads item sprites and particle prefabs from Resources. A sprite path is
 * HouseItems/, then the item's container folder, a slash and the sprite name, so folder F with
 * name 2 gives HouseItems/F/2. Each particle call instantiates a fresh copy, which
 * BedroomItemManager destroys when it replaces it.
 */
using UnityEngine;

public class BedroomResourceManager : MonoBehaviour
{

    public const int TOTAL_ITEMS = 8;
    public const int TOTAL_SPRITES_PER_ITEM = 5;

    private static BedroomResourceManager resourceManager;

    public GameObject SmokeParticleSystem;

    public BedroomItemContainer[] containers;

    public string[] particleSystemNames = new string[TOTAL_ITEMS];

    void Awake()
    {
        resourceManager = this;
    }

    public static BedroomResourceManager SharedInstance()
    {
        return resourceManager;
    }

    public Sprite getSprite(int itemType, string spriteName)
    {
        return Resources.Load<Sprite>(getFolderName(itemType) + spriteName);
    }

    public GameObject getParticleSystem(int itemType)
    {
        return Instantiate(Resources.Load<GameObject>("ParticleSystems/" + particleSystemNames[itemType]));
    }

    string getFolderName(int itemType)
    {
        string path = "HouseItems/";

        path += BedroomItemContainer.getItemBy(containers, itemType).resourceFolderName;

        return path + "/";
    }
}
