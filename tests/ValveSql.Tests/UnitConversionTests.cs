/*
 * Checks the conversions in SqlJs and Comm against fixed values: temperatures to Celsius,
 * pressures to bar absolute and back, flows together with the flow kind each one records in
 * StaticData, and text coerced to numbers.
 */
using ValveSql;
using Xunit;

namespace ValveSql.Tests
{
    public class UnitConversionTests
    {
        [Fact]
        public void TemperatureUnitsConvertToCelsius()
        {
            Assert.Equal(100, SqlJs.TempZh("deg.C", 100));
            Assert.Equal(26.85, SqlJs.TempZh("deg.K", 300));
            Assert.Equal(100, SqlJs.TempZh("deg.F", 212));
        }

        [Fact]
        public void PressureUnitsConvertToBarAbsoluteAndBack()
        {
            // 5 gauge gives 6.013, and 6 back to gauge gives 4.987, so both directions use the
            // same 1.013 offset.
            Assert.Equal(6.013, SqlJs.PressZh("Bar(G)", 5));
            Assert.Equal(10, SqlJs.PressZh("Mpa", 1));
            Assert.Equal(0, SqlJs.PressZh("atm", 1));
            Assert.Equal(0.1, SqlJs.PressBarToOtherZh("Mpa(A)", 1));
            Assert.Equal(4.987, SqlJs.PressBarToOtherZh("Bar(G)", 6));
        }

        [Fact]
        public void FlowUnitsConvertAndRecordTheFlowKind()
        {
            // Each call also sets StaticData.YtDwGsType, so the kind is checked right after its
            // own call. Here 2 becomes 0.12, a factor of 0.06.
            Assert.Equal(0.12, SqlJs.YtLlDwZh("L/Min", 2));
            Assert.Equal(StaticData.SqlYtDwGsType.Volume, StaticData.YtDwGsType);
            Assert.Equal(2000, SqlJs.YtLlDwZh("Ton/h", 2));
            Assert.Equal(StaticData.SqlYtDwGsType.weight, StaticData.YtDwGsType);
            // 10 with 2.5 gives 25, the product of the two.
            Assert.Equal(25, SqlJs.ZqLlDwZh("m3/h", 10, 2.5));
        }

        [Fact]
        public void ValueCoercionKeepsSignedNumbersAndZeroesTheRest()
        {
            // A leading minus is kept. Text that is not a number and the empty string both become
            // 0.
            Assert.Equal(-2.5, Comm.IsNullOrEmptyReturnDZero("-2.5"));
            Assert.Equal(-3, Comm.IsNullOrEmptyReturnZero("-3"));
            Assert.Equal(0, Comm.IsNullOrEmptyReturnDZero("abc"));
            Assert.Equal(0, Comm.IsNullOrEmptyReturnDZero(""));
        }
    }
}
