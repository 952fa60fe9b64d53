using System.Collections.Generic;
using ITUNERXLib.Stubs;
using Xunit;

namespace ITUNERXLib.Tests
{
    public class EventPathTests
    {
        [Fact]
        public void ErrorEventGetsRefusalWhileDisconnectHandlerGetsNothing()
        {
            ITunerX tuner = new TunerStandIn((1, 1.8));
            List<string> errors = new List<string>();
            int disconnects = 0;
            tuner.ErrorEvent += errors.Add;
            tuner.Disconnect += (errorCode, description) => disconnects++;

            // Only calibration 1 exists, so id 7 is refused with -1 after ErrorEvent gets the
            // message.
            Assert.Equal(-1, tuner.LoadCalibration(7));

            Assert.Equal(new[] { "Unknown calibration 7" }, errors);
            Assert.Equal(0, disconnects);
        }

        [Fact]
        public void CloseConnectionReachesDisconnectWithCodeZero()
        {
            ITunerX tuner = new TunerStandIn();
            List<short> errorCodes = new List<short>();
            tuner.Disconnect += (errorCode, description) => errorCodes.Add(errorCode);

            tuner.CloseConnection();

            Assert.Equal(new short[] { 0 }, errorCodes);
        }

        [Fact]
        public void RemovingOneErrorHandlerLeavesOnlyTheOther()
        {
            ITunerX tuner = new TunerStandIn();
            List<string> removed = new List<string>();
            List<string> kept = new List<string>();
            tuner.ErrorEvent += removed.Add;
            tuner.ErrorEvent += kept.Add;

            // A new delegate for the same method and target equals the one added, so this removes
            // it.
            tuner.ErrorEvent -= removed.Add;
            // An empty command is refused, raising ErrorEvent.
            tuner.Send("");

            Assert.Empty(removed);
            Assert.Equal(new[] { "Empty command" }, kept);
        }
    }
}
