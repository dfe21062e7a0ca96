/*
 * Resolves metadata tokens into runtime type and field handles for the module that holds this
 * class. The static constructor caches that module's handle in a shared field, and the runtime
 * runs it before either resolver executes.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using iTextSharp.text.pdf;
using Bootstrap;
using System.Runtime.CompilerServices;
namespace MetadataResolution
{
	internal partial class ModuleTokenResolver
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static RuntimeTypeHandle GetRuntimeTypeHandle(int token)
		{
			// The token must name a type in the cached module's metadata, and this overload passes
			// no generic context.
			return ModuleTokenResolver.CurrentModuleHandle.GetRuntimeTypeHandleFromMetadataToken(token);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static RuntimeFieldHandle GetRuntimeFieldHandle(int token)
		{
			return ModuleTokenResolver.CurrentModuleHandle.GetRuntimeFieldHandleFromMetadataToken(token);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ModuleTokenResolver()
		{
			InitializeInstance(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static ModuleTokenResolver()
		{
			// Walks from this class's type handle to its assembly, takes the first module that
			// GetModules returns, and stores that module's handle.
			ModuleTokenResolver.CurrentModuleHandle = ModuleTokenResolver.GetModuleHandle(((object[])ModuleTokenResolver.GetModules(ModuleTokenResolver.GetTypeFromHandle(typeof(ModuleTokenResolver).TypeHandle).Assembly))[0]);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool AlwaysTrue()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool AlwaysFalse()
		{
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Type GetTypeFromHandle(RuntimeTypeHandle o)
		{
			return Type.GetTypeFromHandle(o);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetModules(object o)
		{
            return ((Assembly)o).GetModules();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static ModuleHandle GetModuleHandle(object o)
		{
            return ((Module)o).ModuleHandle;
		}

		/// <summary>
		/// Written only by the static constructor and read by both token resolvers.
		/// </summary>
		internal static ModuleHandle CurrentModuleHandle;

		partial void InitializeInstance(ModuleTokenResolver instance);
	}
}
