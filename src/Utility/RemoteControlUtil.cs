/*
 * Parses the body of an S2F41 or S2F49 remote command into a RemoteCommand that holds the command
 * name or code and its parameters. RCMD and the parameter list sit at items 0 and 1 for S2F41, and
 * at items 2 and 3 for S2F49. Any shape that does not fit returns null for the whole command,
 * never a partial one: a missing item, a scalar where a list is expected, or an RCMD that is
 * neither string nor integer.
 */
namespace SecsGem.Core.Utility
{
    #region Using Directives

    using System.Collections.Generic;
    using Constant;
    using Core.ItemModel;
    using Model;

    #endregion Using Directives

    public class RemoteControlUtil
    {
        /// <summary>
        /// 返回PRIM（Primary） 提取 RCMD 和 PARAMS
        /// </summary>
        /// <param name="secsMessage"></param>
        /// <returns></returns>
        public static RemoteCommand AnalyseRemoteCommand(SecsMessage secsMessage)
        {
            RemoteCommand cmd = new RemoteCommand();

            ListItem dataItems = secsMessage.Data as ListItem;
            if (dataItems == null || dataItems.DataItems == null)
            {
                return null;
            }

            Item rcmdItem = null;

            // The key is built from the header and compared with literal names like S2F41, so both
            // must use the same text format.
            string key = string.Format(CodeUtil.SxFy, secsMessage.Header.Stream, secsMessage.Header.Function);

            if (key == "S2F41")
            {
                // S2F41 needs at least RCMD and the parameter list; any items past the second are
                // ignored.
                if (dataItems.Count() < 2)
                {
                    return null;
                }

                rcmdItem = dataItems.DataItems[0];
            }
            else if (key == "S2F49")
            {
                // S2F49 needs four items because RCMD is the third item and the parameter list the
                // fourth; the first two items are not read here.
                if (dataItems.Count() < 4)
                {
                    return null;
                }

                rcmdItem = dataItems.DataItems[2];
            }
            else
            {
                return null;
            }

            // RCMD
            if (rcmdItem == null)
            {
                return null;
            }

            if (ItemUtil.IsString(rcmdItem))
            {
                cmd.CommandName = rcmdItem.GetString();
            }
            else if (ItemUtil.IsInteger(rcmdItem))
            {
                // An integer RCMD is parsed from its text value, so the command is identified by
                // CommandCode and CommandName is left unset.
                cmd.CommandCode = int.Parse(rcmdItem.GetValue());
            }
            else
            {
                return null;
            }

            Item paramsItem = null;
            if (key == "S2F41")
            {
                paramsItem = dataItems.DataItems[1];
            }
            else
            {
                paramsItem = dataItems.DataItems[3];
            }

            if (paramsItem == null || !paramsItem.IsArray || paramsItem.DataItems == null)
            {
                return null;
            }
            
            // PARAMS list
            cmd.Parameters = new List<ItemParameter>();

            // Each parameter must be a list of at least two items, name then value; one bad entry
            // discards every parameter already collected.
            for (int i = 0; i < paramsItem.Count(); i++)
            {
                var parameter = new ItemParameter();

                Item singleParam = paramsItem.DataItems[i];
                if (singleParam == null || !singleParam.IsArray || singleParam.DataItems == null || singleParam.Count() < 2)
                {
                    return null;
                }

                // CPNAME
                Item cpNameItem = singleParam.DataItems[0];
                parameter.Name = cpNameItem.GetString();
                
                // CPVAL
                Item cpValItem = singleParam.DataItems[1];
                if (cpNameItem == null || cpValItem == null)
                {
                    return null;
                }

                // A scalar CPVAL goes to Value. A list CPVAL goes to Values, with one slot per
                // element, and a nested list becomes a string array. For example, a CPVAL of L[ A
                // 'x', L[ U4 1, U4 2 ] ] gives two Values: the first element's value, then a
                // string array of the inner list's two values.
                if (!cpValItem.IsArray)
                {
                    parameter.IsArray = false;
                    parameter.Value = cpValItem.GetValue();
                }
                else
                {
                    parameter.IsArray = true;
                    parameter.Values = new object[cpValItem.Count()];
                    for (int j = 0; j < cpValItem.Count(); j++)
                    {
                        Item subItem = cpValItem.DataItems[j];
                        if (subItem == null)
                        {
                            return null;
                        }

                        if (subItem.IsArray)
                        {
                            string[] childValues = new string[subItem.Count()];
                            for (int k = 0; k < subItem.Count(); k++)
                            {
                                childValues[k] = subItem.DataItems[k].GetValue();
                            }

                            parameter.Values[j] = childValues;
                        }
                        else
                        {
                            parameter.Values[j] = subItem.GetValue();
                        }
                    }
                }

                cmd.Parameters.Add(parameter);
            }

            return cmd;
        }
    }
}
