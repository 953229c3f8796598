namespace tk2dRuntime
{
	/// <summary>
	/// Sprite collections are built lazily, when needed. If you use tk2dSpriteCollection's
	/// internal data directly, the integrity of data will be compromised. You can check
	/// by asking UsesSpriteCollection and call ForceBuild on them. Most operations will
	/// build the collection when ForceBuild is called.
	/// </summary>
	public interface ISpriteCollectionForceBuild
	{
		/// <summary>
		/// True when this object depends on the given collection, so ForceBuild should be called
		/// after it changes.
		/// </summary>
		bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);
		void ForceBuild();
	}	
}
