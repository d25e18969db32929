// Stand-in for the YandexMetricaPCL analytics SDK: keeps the reports in memory and sends nothing.
using System;
using System.Collections.Generic;

namespace YandexMetricaPCL
{
    public static class YandexMetrica
    {
        public static readonly YandexMetricaImplementation Implementation = new YandexMetricaImplementation();
    }

    public class YandexMetricaImplementation
    {
        public readonly List<KeyValuePair<string, Exception>> Errors = new List<KeyValuePair<string, Exception>>();

        public void ReportError(string message, Exception exception)
        {
            lock (Errors) Errors.Add(new KeyValuePair<string, Exception>(message, exception));
        }
    }

    public class YandexMetricaConfig
    {
        public YandexMetricaConfig(string apiKey)
        {
            ApiKey = apiKey;
        }

        public string ApiKey { get; }
    }
}
