using System;
using System.Globalization;
using ITUNERXLib;
using ITUNERXLib.Stubs;

namespace Example
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            // Invariant culture parses "0.5" the same under any locale; the defaults 0.5 and 45
            // put the carriage at 6250 and the probe at round(0.5/0.95·10000) = 5263.
            double magnitude = args.Length > 0 ? double.Parse(args[0], CultureInfo.InvariantCulture) : 0.5;
            double phase = args.Length > 1 ? double.Parse(args[1], CultureInfo.InvariantCulture) : 45;

            // On Windows, with the iTuner control registered, new ITunerX() gives the real control;
            // here the stand-in in stubs/ takes its place.
            ITunerX tuner = new TunerStandIn((1, 1.8), (2, 2.4));
            tuner.ErrorEvent += description => Console.WriteLine("ErrorEvent: " + description);
            tuner.Disconnect += (errorCode, description) =>
                Console.WriteLine("Disconnect: " + errorCode + " " + description);

            tuner.Initialize(1);
            tuner.Initialize(2);
            short nbCalibrations = 0, calId = 0;
            double f0GHz = 0;
            tuner.GetNbCalibrations(ref nbCalibrations);
            for (short i = 0; i < nbCalibrations; i++)
            {
                tuner.GetCalibrationInfo(i, ref calId, ref f0GHz);
                Console.WriteLine("Calibration " + calId + " at " + f0GHz + " GHz");
            }
            tuner.GetCalibrationInfo(0, ref calId, ref f0GHz);
            tuner.LoadCalibration(calId);

            tuner.SetGamma(magnitude, phase);
            double value = 0, angle = 0, loss_dB = 0;
            tuner.GetGamma(ref value, ref angle, ref loss_dB);
            Console.WriteLine($"Gamma: {value:F4} at {angle:F2} deg, loss {loss_dB:F3} dB");
            // Overwrites the same three variables; the rounded |Γ| of about 0.49999 reads back as
            // VSWR 2.9999.
            tuner.GetVSWR(ref value, ref angle, ref loss_dB);
            Console.WriteLine($"VSWR: {value:F4} at {angle:F2} deg, loss {loss_dB:F3} dB");
            Console.WriteLine("Carriage at " + tuner.GetPosition(1) + ", probe at " + tuner.GetPosition(2));

            tuner.CloseConnection();
        }
    }
}
