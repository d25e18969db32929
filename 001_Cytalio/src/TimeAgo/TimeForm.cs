/*
 * Time units from seconds to years, ordered from smallest to largest.
 */
namespace TimeAgo
{
	enum TimeForm { SECOND, MINUTE, HOUR, DAY, MOUNTH, YEAR }
}
