// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System;

namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode
    {
        Manual = 1,
        ReadOnly = 2,
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TransactionAttribute : Attribute
    {
        public TransactionAttribute(TransactionMode mode) { Mode = mode; }

        public TransactionMode Mode { get; }
    }

    public enum RegenerationOption
    {
        Manual = 1,
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RegenerationAttribute : Attribute
    {
        public RegenerationAttribute(RegenerationOption option) { Option = option; }

        public RegenerationOption Option { get; }
    }

    public enum JournalingMode
    {
        UsingCommandData = 0,
        NoCommandData = 1,
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class JournalingAttribute : Attribute
    {
        public JournalingAttribute(JournalingMode mode) { Mode = mode; }

        public JournalingMode Mode { get; }
    }
}
