/*
 * Contract for installer prerequisite steps: a named check plus a cancel callback.
 */
using System;
using System.Collections;

namespace GalteRia.Classes.PreReq
{
    interface IReqCheck
    {
        bool RunCheck(Hashtable opt);
        String StepName { get; }

        event CheckCancel onCheckCancel;
    }
}
