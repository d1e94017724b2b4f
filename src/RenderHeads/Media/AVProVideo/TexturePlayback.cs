/*
 * Declares player (Update, Render) and texture producer (texture, frame count, flip) interfaces.
 */
using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
	public interface IMediaPlayer
	{
		void Update();

		void Render();
	}

	public interface IMediaProducer
	{
		Texture GetTexture();
		int GetTextureFrameCount();
		bool RequiresVerticalFlip();
	}
}
