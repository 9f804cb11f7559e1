/*
 * Holds a mail's type and its list of attached item strings.
 */
using System.Collections.Generic;
using UnityEngine;

public class Data_Mail
{
    public string mail_type { get; set; }

    public List<string> item_list = new List<string>();
}
