/*
 * Two selection modes for ideas: by category or by rating.
 */
namespace Cytalio.Models.Api
{
	public enum SelectIdeas { Category, Rating }
}
