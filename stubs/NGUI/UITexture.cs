// Stand-in for NGUI (UITexture): a widget showing a texture through its material.
using UnityEngine;

public class UITexture : UIWidget
{
	Material mMaterial;

	public Material material
	{
		get { return mMaterial; }
		set { mMaterial = value; }
	}

	public Texture mainTexture
	{
		get { return mMaterial != null ? mMaterial.mainTexture : null; }
		set { if (mMaterial != null) mMaterial.mainTexture = value; }
	}
}
