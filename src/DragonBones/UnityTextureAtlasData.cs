using UnityEngine;
using System;

namespace DragonBones
{
    /// <summary>
    /// - Unity texture atlas data.
    /// </summary>
    /// <version>DragonBones 3.0</version>
    /// <language>en_US</language>
    public class UnityTextureAtlasData : TextureAtlasData
    {
        /// <summary>
        /// True only when this atlas owns the material and must destroy it on clear; otherwise the
        /// material is left alive.
        /// </summary>
        internal bool _disposeTexture;

        /// <summary>
        /// - The Unity texture.
        /// </summary>
        /// <version>DragonBones 3.0</version>
        /// <language>en_US</language>
        public Material texture;

        /// <summary>
        /// - Create a UnityTextureAtlasData instance.
        /// </summary>
        /// <version>DragonBones 3.0</version>
        /// <language>en_US</language>
        public UnityTextureAtlasData()
        {
        }

        /// <private/>
        protected override void _onClear()
        {
            // Base data is cleared first, then the material is released and the fields reset so a
            // pooled instance starts empty when borrowed again.
            base._onClear();

            if (_disposeTexture && texture != null)
            {
                UnityEngine.Object.Destroy(texture);
            }

            _disposeTexture = false;
            texture = null;
        }

        /// <private/>
        public override TextureData GenerateTextureData()
        {
            // Texture data comes from the object pool, so instances are recycled rather than
            // allocated each time.
            return BaseObject.BorrowObject<UnityTextureData>();
        }
    }

    /// <summary>
    /// - Unity texture data.
    /// </summary>
    /// <version>DragonBones 3.0</version>
    /// <language>en_US</language>
    public class UnityTextureData : TextureData
    {
        /// <private/>
        public UnityTextureData()
        {
        }
    }
}
