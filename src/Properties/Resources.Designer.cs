namespace MINONO.Shared.Properties
{
	using System.Drawing;
	using System.Resources;

	/// <summary>
	/// The program's shared images (Properties/Resources.resx).
	/// </summary>
	internal static class Resources
	{
		private static ResourceManager resourceMan;

		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
					resourceMan = new ResourceManager("MINONO.Shared.Properties.Resources", typeof(Resources).Assembly);
				return resourceMan;
			}
		}

		internal static Bitmap pdf
		{
			get { return (Bitmap)ResourceManager.GetObject("pdf"); }
		}

		internal static Bitmap check
		{
			get { return (Bitmap)ResourceManager.GetObject("check"); }
		}
	}
}
