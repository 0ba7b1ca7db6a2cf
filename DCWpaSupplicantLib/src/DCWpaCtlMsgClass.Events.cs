/*
 * Declares the coclass's add_ and remove_ accessors for its control and trace events as extern
 * members with no managed body.
 */
namespace DCWpaSupplicantLib {

    public partial class DCWpaCtlMsgClass {

        public virtual extern void add_WpaCtlEvent(_IDCWpaCtlMsgEvents_WpaCtlEventEventHandler eventHandler);

        public virtual extern void remove_WpaCtlEvent(_IDCWpaCtlMsgEvents_WpaCtlEventEventHandler eventHandler);

        public virtual extern void add_WpaTraceEvent(_IDCWpaCtlMsgEvents_WpaTraceEventEventHandler eventHandler);

        public virtual extern void remove_WpaTraceEvent(_IDCWpaCtlMsgEvents_WpaTraceEventEventHandler eventHandler);
    }
}
