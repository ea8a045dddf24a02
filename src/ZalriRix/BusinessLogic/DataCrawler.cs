using System.Timers;

namespace ZalriRix.BusinessLogic
{
}
