/*
 * Loads the "Test/superman_1" skeleton and texture data, builds the armature named "Armature",
 * plays "walk", and places it at (5, 0, 1) mirrored horizontally.
 */
using UnityEngine;

using DragonBones;
/// <summary>
/// 一个简单的 DragonBones 的 Demo。
/// </summary>
public class HelloDragonBones : MonoBehaviour
{
    void Start()
    {
        UnityFactory.factory.LoadDragonBonesData("Test/superman_1_ske");
        UnityFactory.factory.LoadTextureAtlasData("Test/superman_1_tex");

        // Both data sets must be loaded before this call, which builds from them.
        var armatureComponent = UnityFactory.factory.BuildArmatureComponent("Armature");
        armatureComponent.animation.Play("walk");
        armatureComponent.transform.localPosition = new Vector3(5.0f, 0, 1.0f);
        armatureComponent.armature.flipX = true;
    }
}
