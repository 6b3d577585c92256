/*
 * Lazily loads PNG images embedded in the executing assembly as manifest resources and hands them
 * out as cached Bitmap objects. Every property follows one pattern. On its first read it opens the
 * named resource stream, decodes it into a Bitmap and stores that in its backing field. Every
 * later read returns that same stored instance. No call order is needed, and an image is decoded
 * only when its property is first read. The first ten properties read resources under one name
 * prefix, and the remaining eight read them under a second prefix.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms.VisualStyles;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using System.Windows.Forms.Design;

namespace olTemplatePhrases
{
	/// <summary>
	/// The caches are instance fields, not static ones. Two instances of this class therefore
	/// decode the same resource twice and return different Bitmap objects.
	/// </summary>
	internal class ResourcePng
	{
		/// <summary>
		/// These are the backing caches, one per property, where null means the image is not loaded
		/// yet. Once a field is set, this class never resets or disposes it.
		/// </summary>
		private Bitmap collapseDown = null;
		private Bitmap collapseDownM = null;
		private Bitmap expandUp = null;
		private Bitmap expandUpM = null;
		private Bitmap dragDrop1 = null;
		private Bitmap dragDrop2 = null;
		private Bitmap dragDrop3 = null;
		private Bitmap barGradientBlackUp = null;
		private Bitmap barGradientBlueUp = null;
		private Bitmap barGradientGrayUp = null;
        private Bitmap deleteDisable = null;
        private Bitmap editImage = null;
        private Bitmap editDisable = null;
        private Bitmap sort1Image = null;
        private Bitmap sort1Disable = null;
        private Bitmap sort2Image = null;
        private Bitmap sort2Disable = null;
        private Bitmap searchImage = null;

		internal Bitmap CollapseDown
		{
			get
			{
				if(this.collapseDown == null)
				{
					// GetExecutingAssembly returns the assembly that contains this class, so the
					// images must be embedded in that same assembly.
					System.Reflection.Assembly exeAssembly = Assembly.GetExecutingAssembly();
					// Manifest resource names are case-sensitive and are built from the default
					// namespace, folder path and file name joined by dots. If no resource matches,
					// this returns null and the Bitmap constructor below throws. The field then
					// stays null, so the next read tries the load again.
					System.IO.Stream strmImg = exeAssembly.GetManifestResourceStream("_OutlookCollection.Template_Phrases.resources.CollapseDown.png");
					// The stream is not closed here. GDI+ needs a Bitmap's source stream to stay
					// open for the bitmap's whole lifetime, so wrapping it in a using block would
					// make later drawing fail.
					this.collapseDown = new Bitmap(strmImg);
				}
				// Every caller gets this one shared instance, so disposing it in one place breaks
				// every later reader of this property.
				return this.collapseDown;
			}
		}

		internal Bitmap CollapseDownM
		{
			get
			{
				if(this.collapseDownM == null)
				{
					System.Reflection.Assembly exeAssembly = Assembly.GetExecutingAssembly();
					// The _m suffix is part of the embedded file name. Renaming the file means
					// changing this string to match.
					System.IO.Stream strmImg = exeAssembly.GetManifestResourceStream("_OutlookCollection.Template_Phrases.resources.CollapseDown_m.png");
					this.collapseDownM = new Bitmap(strmImg);
				}
				return this.collapseDownM;
			}
		}

		internal Bitmap ExpandUp
		{
			get
			{
				if(this.expandUp == null)
				{
					System.Reflection.Assembly exeAssembly = Assembly.GetExecutingAssembly();
					System.IO.Stream strmImg = exeAssembly.GetManifestResourceStream("_OutlookCollection.Template_Phrases.resources.ExpandUp.png");
					this.expandUp = new Bitmap(strmImg);
				}
				return this.expandUp;
			}
		}

		internal Bitmap ExpandUpM
		{
			get
			{
				if(this.expandUpM == null)
				{
					System.Reflection.Assembly exeAssembly = Assembly.GetExecutingAssembly();
					// This loads the same way as CollapseDownM, with the _m suffix carried into
					// the resource name.
					System.IO.Stream strmImg = exeAssembly.GetManifestResourceStream("_OutlookCollection.Template_Phrases.resources.ExpandUp_m.png");
					this.expandUpM = new Bitmap(strmImg);
				}
				return this.expandUpM;
			}
		}

		internal Bitmap DragDrop1
		{
			get
			{
				if(this.dragDrop1 == null)
				{
					System.Reflection.Assembly exeAssembly = Assembly.GetExecutingAssembly();
					// Hyphens in the file name stay unchanged in the resource name, so this string
					// must match the file name character for character.
					System.IO.Stream strmImg = exeAssembly.GetManifestResourceStream("_OutlookCollection.Template_Phrases.resources.drag-drop-1.png");
					this.dragDrop1 = new Bitmap(strmImg);
				}
				return this.dragDrop1;
			}
		}

		internal Bitmap DragDrop2
		{
			get
			{
				if(this.dragDrop2 == null)
				{
					System.Reflection.Assembly exeAssembly = Assembly.GetExecutingAssembly();
					System.IO.Stream strmImg = exeAssembly.GetManifestResourceStream("_OutlookCollection.Template_Phrases.resources.drag-drop-2.png");
					this.dragDrop2 = new Bitmap(strmImg);
				}
				return this.dragDrop2;
			}
		}

		internal Bitmap DragDrop3
		{
			get
			{
				if(this.dragDrop3 == null)
				{
					System.Reflection.Assembly exeAssembly = Assembly.GetExecutingAssembly();
					// This is the third of the numbered drag images. Each of the three has its own
					// field, so they load independently.
					System.IO.Stream strmImg = exeAssembly.GetManifestResourceStream("_OutlookCollection.Template_Phrases.resources.drag-drop-3.png");
					this.dragDrop3 = new Bitmap(strmImg);
				}
				return this.dragDrop3;
			}
		}

		internal Bitmap BarGradientBlackUp
		{
			get
			{
				if(this.barGradientBlackUp == null)
				{
					System.Reflection.Assembly exeAssembly = Assembly.GetExecutingAssembly();
                    // Underscores and lowercase letters here must match the embedded file exactly,
                    // because the lookup does no case folding.
                    System.IO.Stream strmImg = exeAssembly.GetManifestResourceStream("_OutlookCollection.Template_Phrases.resources.bar_gradient_black_up.png");
					this.barGradientBlackUp = new Bitmap(strmImg);
				}
				return this.barGradientBlackUp;
			}
		}

		internal Bitmap BarGradientBlueUp
		{
			get
			{
				if(this.barGradientBlueUp == null)
				{
					System.Reflection.Assembly exeAssembly = Assembly.GetExecutingAssembly();
					System.IO.Stream strmImg = exeAssembly.GetManifestResourceStream("_OutlookCollection.Template_Phrases.resources.bar_gradient_blue_up.png");
					this.barGradientBlueUp = new Bitmap(strmImg);
				}
				return this.barGradientBlueUp;
			}
		}

		internal Bitmap BarGradientGrayUp
		{
			get
			{
				if(this.barGradientGrayUp == null)
				{
					System.Reflection.Assembly exeAssembly = Assembly.GetExecutingAssembly();
					// This is the last image read under the first prefix.
					System.IO.Stream strmImg = exeAssembly.GetManifestResourceStream("_OutlookCollection.Template_Phrases.resources.bar_gradient_gray_up.png");
					this.barGradientGrayUp = new Bitmap(strmImg);
				}
				return this.barGradientGrayUp;
			}
		}

        internal Bitmap DeleteDisable
        {
            get
            {
                if (this.deleteDisable == null)
                {
                    System.Reflection.Assembly exeAssembly = Assembly.GetExecutingAssembly();
                    // From here on, resources are read under the second prefix. Moving these files
                    // to another folder or project namespace changes their resource names, and
                    // this lookup would then return null.
                    System.IO.Stream strmImg = exeAssembly.GetManifestResourceStream("ObroVik.AddIns.xlWorkbookManager.Images.ico_delete_d.png");
                    this.deleteDisable = new Bitmap(strmImg);
                }
                return this.deleteDisable;
            }
        }

        /// <summary>
        /// This is the enabled counterpart of EditDisable. The two are separate resources with
        /// separate caches.
        /// </summary>
        internal Bitmap EditImage
        {
            get
            {
                if (this.editImage == null)
                {
                    System.Reflection.Assembly exeAssembly = Assembly.GetExecutingAssembly();
                    System.IO.Stream strmImg = exeAssembly.GetManifestResourceStream("ObroVik.AddIns.xlWorkbookManager.Images.ico_edit.png");
                    this.editImage = new Bitmap(strmImg);
                }
                return this.editImage;
            }
        }

        internal Bitmap EditDisable
        {
            get
            {
                if (this.editDisable == null)
                {
                    System.Reflection.Assembly exeAssembly = Assembly.GetExecutingAssembly();
                    // The _d suffix in the file name marks the disabled variant used by the
                    // Disable properties.
                    System.IO.Stream strmImg = exeAssembly.GetManifestResourceStream("ObroVik.AddIns.xlWorkbookManager.Images.ico_edit_d.png");
                    this.editDisable = new Bitmap(strmImg);
                }
                return this.editDisable;
            }
        }

        internal Bitmap Sort1Image
        {
            get
            {
                if (this.sort1Image == null)
                {
                    System.Reflection.Assembly exeAssembly = Assembly.GetExecutingAssembly();
                    // Sort1Image and Sort1Disable each load their own file. Reading one does not
                    // load the other.
                    System.IO.Stream strmImg = exeAssembly.GetManifestResourceStream("ObroVik.AddIns.xlWorkbookManager.Images.ico_sort1.png");
                    this.sort1Image = new Bitmap(strmImg);
                }
                return this.sort1Image;
            }
        }

        internal Bitmap Sort1Disable
        {
            get
            {
                if (this.sort1Disable == null)
                {
                    System.Reflection.Assembly exeAssembly = Assembly.GetExecutingAssembly();
                    System.IO.Stream strmImg = exeAssembly.GetManifestResourceStream("ObroVik.AddIns.xlWorkbookManager.Images.ico_sort1_d.png");
                    this.sort1Disable = new Bitmap(strmImg);
                }
                return this.sort1Disable;
            }
        }

        internal Bitmap Sort2Image
        {
            get
            {
                if (this.sort2Image == null)
                {
                    System.Reflection.Assembly exeAssembly = Assembly.GetExecutingAssembly();
                    // This follows the same lazy pattern as Sort1Image, under the sort2 file
                    // names.
                    System.IO.Stream strmImg = exeAssembly.GetManifestResourceStream("ObroVik.AddIns.xlWorkbookManager.Images.ico_sort2.png");
                    this.sort2Image = new Bitmap(strmImg);
                }
                return this.sort2Image;
            }
        }

        internal Bitmap Sort2Disable
        {
            get
            {
                if (this.sort2Disable == null)
                {
                    System.Reflection.Assembly exeAssembly = Assembly.GetExecutingAssembly();
                    // If this resource is missing, the failure appears only at the first read of
                    // Sort2Disable, not when the class is constructed.
                    System.IO.Stream strmImg = exeAssembly.GetManifestResourceStream("ObroVik.AddIns.xlWorkbookManager.Images.ico_sort2_d.png");
                    this.sort2Disable = new Bitmap(strmImg);
                }
                return this.sort2Disable;
            }
        }

        internal Bitmap SearchImage
        {
            get
            {
                if (this.searchImage == null)
                {
                    System.Reflection.Assembly exeAssembly = Assembly.GetExecutingAssembly();
                    System.IO.Stream strmImg = exeAssembly.GetManifestResourceStream("ObroVik.AddIns.xlWorkbookManager.Images.ico_search.png");
                    // This is the last cached image. Like the others, it is decoded once and then
                    // reused for the lifetime of this instance.
                    this.searchImage = new Bitmap(strmImg);
                }
                return this.searchImage;
            }
	    }
	}
}
