/*
 * Contract for objects that fill themselves from a model of type T.
 */
namespace Cytalio.Droid {
	internal interface IFillable<in T> {
		void fill(T model);
	}
}
