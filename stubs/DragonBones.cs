// Stand-in for the DragonBones skeletal animation runtime, the parts not in src/DragonBones: the
// object pool, texture data, the factory and the armature component, which keeps the animation
// asked for. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DragonBones
{
    public abstract class BaseObject
    {
        static readonly Dictionary<Type, Stack<BaseObject>> pools = new Dictionary<Type, Stack<BaseObject>>();

        public static T BorrowObject<T>() where T : BaseObject, new()
        {
            return pools.TryGetValue(typeof(T), out var pool) && pool.Count > 0 ? (T)pool.Pop() : new T();
        }

        public void ReturnToPool()
        {
            _onClear();
            if (!pools.ContainsKey(GetType())) pools[GetType()] = new Stack<BaseObject>();
            pools[GetType()].Push(this);
        }

        protected abstract void _onClear();
    }

    public class TextureData : BaseObject
    {
        protected override void _onClear() { }
    }

    public abstract class TextureAtlasData : BaseObject
    {
        public string name;
        protected override void _onClear() { name = null; }
        public abstract TextureData GenerateTextureData();
    }

    public class WorldClock { }

    public class Armature { public bool flipX; }

    public class Animation
    {
        public string lastAnimationName;
        public int playTimes;

        /// <summary>
        /// playTimes 0 loops.
        /// </summary>
        public void Play(string animationName, int playTimes = 0)
        {
            // Only records the name and count; the real Play starts the animation and returns its
            // state, and its default playTimes -1 takes the count from the data.
            lastAnimationName = animationName;
            this.playTimes = playTimes;
        }
    }

    public class UnityArmatureComponent : MonoBehaviour
    {
        public Armature armature = new Armature();
        public Animation animation = new Animation();
    }

    public class UnityFactory
    {
        public static readonly UnityFactory factory = new UnityFactory();

        /// <summary>
        /// Reads nothing here, unlike the real factory, which parses the file.
        /// </summary>
        public void LoadDragonBonesData(string dragonBonesJSONPath) { }

        public UnityTextureAtlasData LoadTextureAtlasData(string textureAtlasJSONPath)
        {
            var atlas = BaseObject.BorrowObject<UnityTextureAtlasData>();
            atlas.name = textureAtlasJSONPath;
            return atlas;
        }

        public UnityArmatureComponent BuildArmatureComponent(string armatureName)
        {
            return new GameObject(armatureName).AddComponent<UnityArmatureComponent>();
        }
    }
}
