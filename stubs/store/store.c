/* Stand-in for the iOS store bridge (the "pay" and "restorePay" that ApplePay imports from
   "__Internal"): not this project's code. A billing stand-in: nothing is ever bought here, so pay
   answers the good unpaid and restorePay finds nothing to restore. */
typedef void (*PayResultDelegate)(const char *goodID, int flag);

void pay(const char *goodID, PayResultDelegate callBack)
{
    callBack(goodID, 0);
}

void restorePay(PayResultDelegate callBack)
{
    callBack("", 0);
}
