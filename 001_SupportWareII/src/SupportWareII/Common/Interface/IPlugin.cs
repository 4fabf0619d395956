/*
 * Name, version and enabled flag common to add-ins and machine plug-ins.
 */
using System;

namespace SupportWareII.Common.Interface
{
    public interface IPlugin
    {

        String PluginName { get; }
        Version PluginVersion { get; }
        bool Enabled { get; set; }

    }
}
