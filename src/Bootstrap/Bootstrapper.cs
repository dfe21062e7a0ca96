/*
 * Declares a class whose constructor hands each new instance to the partial InitializeInstance
 * hook.
 */
using System.Windows.Forms;
using iTextSharp.text.pdf;

using System.Runtime.CompilerServices;
namespace Bootstrap
{
	internal partial class Bootstrapper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void WarmUp()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Bootstrapper()
		{
			// If no part of the class implements InitializeInstance, the compiler drops this call.
			InitializeInstance(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static Bootstrapper()
		{
		}

		private static bool warmedUp;

		partial void InitializeInstance(Bootstrapper instance);
	}
}
