/*
 * Defines the kinds of deployment environment as a nested enum with explicit values.
 */
namespace Cytalio
{
	public static class AppEnv
	{
		public enum TYPE
		{
			PRODUCTION = 0,
			DEVEL = 1,
			LOCAL = 2
		}
	}
}
