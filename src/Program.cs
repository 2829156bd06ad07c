/*
 * Entry point that hands the dependency factory's shared instance to the microservice host and
 * awaits its run.
 */
namespace Braroro.Elvovia.TC.Omnia.WazeTravelTimeAdapter
{
    #region Using Directives

    using System.Threading.Tasks;
    using Libs.MicroserviceChassis;

    #endregion

    internal class Program
    {
        public static async Task Main()
        {
            await ServiceProgram.Main(DependencyFactory.Instance);
        }
    }
}
