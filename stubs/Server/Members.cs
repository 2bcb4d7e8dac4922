// Part of the stand-in for the game's server: start-up (boot images, version, agreement, company),
// members (verify codes, register, login, info, passwords, children, anti-addiction, parent PIN) and
// the planner's account calls (/marry/sysUser/...). Verify codes are printed on the console.
using System.Globalization;
using System.Text.RegularExpressions;

namespace Server;

public static class Members
{
    /// <summary>
    /// Each handler is stored under its request path, and the indexer replaces any handler already
    /// stored under the same path.
    /// </summary>
    public static void Map(Dictionary<string, Func<Req, Reply>> r)
    {
        // Every boot image's url goes through Store.Abs, so the client gets the address Store.Abs
        // builds, not the stored path.
        r["/appboot/getBoot"] = q => Api.Ok(Store.App["boot"].AsArray()
            .Select(b => new { id = Store.Str(b, "id"), url = Store.Abs(Store.Str(b, "url")), sort = Store.Str(b, "sort") }).ToList());
        r["/appversion/getAppVersion"] = q =>
        {
            var v = Store.App["version"];
            return Api.Ok(new { id = Store.Str(v, "id"), version = Store.Str(v, "version"), introduce = Store.Str(v, "introduce"), url = Store.Abs(Store.Str(v, "url")), createTime = Store.Str(v, "createTime") });
        };
        r["/appregisterargeement/find"] = q => Api.Ok(new { id = Store.Str(Store.App["agreement"], "id"), content = Store.Str(Store.App["agreement"], "content") });
        r["/company/getInfo"] = q =>
        {
            var c = Store.App["company"];
            return Api.Ok(new { introduce = Store.Str(c, "introduce"), csWechatPublicAccount = Store.Str(c, "csWechatPublicAccount"), csEmail = Store.Str(c, "csEmail") });
        };

        r["/member/sendVerifyCode"] = SendVerifyCode;
        r["/member/register"] = Register;
        // When confirmPassword is absent, the password is passed as its own confirmation, so the
        // match check in ResetPassword passes.
        r["/member/findBackPassword"] = q => ResetPassword(q["mobileNumber"], q["verifyCode"], q["password"], q.Has("confirmPassword") ? q["confirmPassword"] : q["password"]);
        r["/member/login"] = Login;
        r["/member/authorization"] = Authorization;
        r["/member/info"] = q => With(q, m => Api.Ok(Info(m)));
        // The answer is the string "true" or "false", not a JSON boolean, and a member is VIP
        // while VipDays is above zero.
        r["/member/isVIP"] = q => With(q, m => Api.Ok(Store.VipDays(m) > 0 ? "true" : "false"));
        r["/member/getChildren"] = q => With(q, m => Api.Ok(ChildInfo(m.Child)));
        r["/member/setChildren"] = SetChildren;
        // id is sent as a number parsed from the member's string Id, while gameTime and unlockTime
        // stay strings.
        r["/member/getAntiAddiction"] = q => With(q, m => Api.Ok(new { id = int.Parse(m.Id), gameTime = m.GameTime, unlockTime = m.UnlockTime }));
        r["/member/setAntiAddiction"] = q => With(q, m =>
        {
            // Both values must parse as positive integers: "0", "-5" and "abc" are refused. They
            // are stored as the parsed number's text, so "090" is kept as "90".
            if (!int.TryParse(q["gameTime"], out int game) || game <= 0 || !int.TryParse(q["unlockTime"], out int unlock) || unlock <= 0)
                return Api.Err(Codes.BadField, "游戏时长和解锁时长须为正整数");
            m.GameTime = game.ToString();
            m.UnlockTime = unlock.ToString();
            // A successful save answers with an empty array as its data.
            return Api.Ok(new object[0], "设置成功");
        });
        // A member with no PIN gets NoPin before any comparison, so an empty password never
        // matches an empty PIN.
        r["/member/verifyAntiAddicUnlockPassword"] = q => With(q, m =>
            string.IsNullOrEmpty(m.Pin) ? Api.Err(Codes.NoPin, "尚未设置家长密码")
            : q["password"] == m.Pin ? Api.Ok("true", "验证成功") : Api.Err(Codes.BadPin, "密码输入错误"));
        r["/member/setAntiAddicUnlockPassword"] = q => With(q, m =>
        {
            string pin = q["password"];
            // char.IsDigit accepts any Unicode decimal digit, not only 0 to 9, and an empty PIN is
            // refused.
            if (pin == "" || !pin.All(char.IsDigit)) return Api.Err(Codes.BadField, "密码须为数字");
            if (pin != q["confirmPassword"]) return Api.Err(Codes.PasswordsDiffer, "两次密码不一致");
            m.Pin = pin;
            return Api.Ok("true", "设置成功");
        });
        r["/member/changePassword"] = q => With(q, m => ChangePassword(m, q));
        // This is the only caller shown that passes checkOnly: true. Register, ResetPassword and
        // ChangeAccount call UseVerifyCode without it.
        r["/member/verifySendCode"] = q =>
            Store.UseVerifyCode(q["mobileNumber"], q["verifyCode"], checkOnly: true) ? Api.Ok("true") : Api.Err(Codes.BadVerifyCode, "验证码错误或已过期");
        r["/member/modify"] = q => With(q, m =>
        {
            // Only fields present in the request change, so a request without sex keeps the stored
            // one, and a present but empty value is stored as empty.
            if (q.Has("nickName")) m.NickName = q["nickName"];
            if (q.Has("sex")) m.Sex = q["sex"];
            return Api.Ok(Info(m), "修改成功");
        });
        // The verify code must be the one sent to the new number, because no codePhone is passed.
        r["/member/changMobileNumber"] = q => With(q, m => ChangeAccount(m, q["mobileNumber"], q["verifyCode"]));

        r["/marry/sysUser/sendSMSToResetPwd"] = q =>
        {
            // Unlike /member/sendVerifyCode, this checks only that the number is registered, not
            // its format.
            if (Store.MemberByPhone(q["mobileNumber"]) == null) return Api.Err(Codes.BadLogin, "该手机号未注册");
            Store.SendVerifyCode(q["mobileNumber"], "reset password");
            return Api.Ok(null, "验证码已发送");
        };
        // Here confirmPassword is always compared, even when absent, unlike
        // /member/findBackPassword.
        r["/marry/sysUser/resetPassword"] = q => ResetPassword(q["mobileNumber"], q["verifyCode"], q["password"], q["confirmPassword"]);
        r["/marry/sysUser/bindMac"] = q => With(q, m =>
        {
            if (q["mac"] == "") return Api.Err(Codes.BadField, "mac不能为空");
            m.Mac = q["mac"];
            return Api.Ok(null, "绑定成功");
        });
        r["/marry/sysUser/modifyByToken"] = q => With(q, m =>
        {
            if (q["name"] == "") return Api.Err(Codes.BadField, "名称不能为空");
            m.NickName = q["name"];
            return Api.Ok(null, "修改成功");
        });
        r["/marry/sysUser/changePassword"] = q => With(q, m => ChangePassword(m, q));
        // The planner's account change: the code is texted to the member's own account, then the new number is sent with it.
        r["/marry/sysUser/sendSMSToChangeAccount"] = q => With(q, m =>
        {
            // The code goes to the member's current account, so the number given must be that
            // account.
            if (q["mobileNumber"] != m.Account) return Api.Err(Codes.BadField, "手机号不是本账号");
            Store.SendVerifyCode(m.Account, "change account");
            return Api.Ok(null, "验证码已发送");
        });
        // m.Account is passed as codePhone, so the code sent by sendSMSToChangeAccount to the old
        // account is the one accepted.
        r["/marry/sysUser/changeAccount"] = q => With(q, m => ChangeAccount(m, q["mobileNumber"], q["verifyCode"], m.Account));
    }

    // Runs f with the member the request's token names, or answers "token expired".
    public static Reply With(Req q, Func<Member, Reply> f)
    {
        // Every handler wrapped in With answers Api.TokenExpired when no member matches the token,
        // before any field is checked.
        var m = Store.MemberByToken(q.Token);
        return m == null ? Api.TokenExpired() : f(m);
    }

    /// <summary>
    /// The number must be exactly 11 digits, the first being 1, so a "+86" prefix or any spaces
    /// fail. A null value is matched as "" and fails.
    /// </summary>
    static bool IsPhone(string s) => Regex.IsMatch(s ?? "", @"^1\d{10}$");

    /// <summary>
    /// "0" gives the male text and "1" the female one. Anything else, null included, gives "".
    /// </summary>
    static string SexText(string sex) => sex == "0" ? "男" : sex == "1" ? "女" : "";

    /// <summary>
    /// A null Sex is sent as "". Any accountState other than "1" is shown as disabled, and the VIP
    /// day count is sent as a string.
    /// </summary>
    static object Info(Member m) => new
    {
        id = m.Id, account = m.Account, mobileNumber = m.MobileNumber, nickName = m.NickName, registerTime = m.RegisterTime,
        sex = m.Sex ?? "", sexText = SexText(m.Sex), accountState = m.AccountState, accountStateText = m.AccountState == "1" ? "正常" : "停用",
        vipRemainingDate = Store.VipDays(m).ToString(),
    };

    /// <summary>
    /// With no child, every key is still sent, as an empty string, so the client gets the same
    /// shape either way.
    /// </summary>
    public static object ChildInfo(Child c) => c == null
        ? new { id = "", nickName = "", birthday = "", sex = "", sexText = "", headPortrait = "" }
        : new { id = c.Id, nickName = c.NickName, birthday = c.Birthday, sex = c.Sex, sexText = SexText(c.Sex), headPortrait = Store.Abs(c.HeadPortrait) };

    /// <summary>
    /// One template code refuses a number that is already registered and the other refuses an
    /// unknown one. The second template sends a reset-password code. Any other template code, or
    /// none, sends a register code with no registration check.
    /// </summary>
    static Reply SendVerifyCode(Req q)
    {
        string phone = q["mobileNumber"];
        if (!IsPhone(phone)) return Api.Err(Codes.BadField, "手机号格式不正确");
        bool known = Store.MemberByPhone(phone) != null;
        if (q["templateCode"] == "SMS_150171442" && known) return Api.Err(Codes.AccountExists, "该手机号已注册");
        if (q["templateCode"] == "SMS_150171443" && !known) return Api.Err(Codes.BadLogin, "该手机号未注册");
        Store.SendVerifyCode(phone, q["templateCode"] == "SMS_150171443" ? "reset password" : "register");
        return Api.Ok(null, "验证码已发送");
    }

    static Reply Register(Req q)
    {
        // The phone comes from mobileNumber when it is present, otherwise from account.
        string phone = q.Has("mobileNumber") ? q["mobileNumber"] : q["account"];
        if (!IsPhone(phone)) return Api.Err(Codes.BadField, "手机号格式不正确");
        if (q["password"] == "") return Api.Err(Codes.BadField, "密码不能为空");
        // The confirmation is compared only when sent.
        if (q.Has("confirmPassword") && q["password"] != q["confirmPassword"]) return Api.Err(Codes.PasswordsDiffer, "两次密码不一致");
        if (Store.MemberByPhone(phone) != null) return Api.Err(Codes.AccountExists, "该手机号已注册");
        // The verify code is checked last, after every other check, so a request refused for
        // another reason never reaches UseVerifyCode.
        if (!Store.UseVerifyCode(phone, q["verifyCode"])) return Api.Err(Codes.BadVerifyCode, "验证码错误或已过期");
        // Account and MobileNumber are both the phone, and the new member's Id is the reply data.
        return Api.Ok(NewMember(phone, phone, q["password"], "", "").Id, "注册成功");
    }

    static Reply ResetPassword(string phone, string code, string password, string confirm)
    {
        var m = Store.MemberByPhone(phone);
        if (m == null) return Api.Err(Codes.BadLogin, "该手机号未注册");
        if (password == "") return Api.Err(Codes.BadField, "密码不能为空");
        if (password != confirm) return Api.Err(Codes.PasswordsDiffer, "两次密码不一致");
        // As in Register, the code is checked only after the member, password and confirmation
        // checks pass.
        if (!Store.UseVerifyCode(phone, code)) return Api.Err(Codes.BadVerifyCode, "验证码错误或已过期");
        m.Password = password;
        return Api.Ok(null, "密码修改成功");
    }

    static Reply Login(Req q)
    {
        string phone = q.Has("mobileNumber") ? q["mobileNumber"] : q["account"];
        var m = Store.MemberByPhone(phone);
        // A member with an empty password, such as one created by third-party sign-in, can never
        // log in here, even with an empty password.
        if (m == null || string.IsNullOrEmpty(m.Password) || m.Password != q["password"]) return Api.Err(Codes.BadLogin, "账号或密码错误");
        return Api.Ok(IssueToken(m), "登录成功");
    }

    // Third-party sign-in: the account (an openid) is registered the first time, then logged in.
    static Reply Authorization(Req q)
    {
        string account = q["account"];
        if (account == "") return Api.Err(Codes.BadField, "账号不能为空");
        // The openid is matched against Account. A new third-party member has no phone and no
        // password. Its sex is kept only when it is "0" or "1", otherwise it is set to "".
        var m = Store.Members.FirstOrDefault(x => x.Account == account) ?? NewMember(account, "", "", q["nickName"], q["sex"] is "0" or "1" ? q["sex"] : "");
        return Api.Ok(IssueToken(m), "登录成功");
    }

    // A new member with the default play and rest limits (60 and 5 minutes) and no parent PIN.
    static Member NewMember(string account, string phone, string password, string nickName, string sex)
    {
        // RegisterTime is the server's local time. AccountState "1" is the state Info shows as
        // normal.
        var m = new Member
        {
            Id = Store.NewId(), Account = account, MobileNumber = phone, Password = password, NickName = nickName, Sex = sex,
            RegisterTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), AccountState = "1", Pin = "", GameTime = "60", UnlockTime = "5",
        };
        Store.Members.Add(m);
        return m;
    }

    static string IssueToken(Member m)
    {
        // No earlier token is removed here, so each login adds one more token that resolves to the
        // member.
        string token = Store.NewToken();
        Store.Tokens[token] = m.Id;
        return token;
    }

    static Reply ChangePassword(Member m, Req q)
    {
        // The old password must match exactly before the new one is checked for being empty or
        // unconfirmed.
        if (m.Password != q["oldPassword"]) return Api.Err(Codes.BadLogin, "原密码错误");
        if (q["newPassword"] == "") return Api.Err(Codes.BadField, "新密码不能为空");
        if (q["newPassword"] != q["confirmPassword"]) return Api.Err(Codes.PasswordsDiffer, "两次密码不一致");
        m.Password = q["newPassword"];
        // Success answers with an empty object, while ResetPassword answers with null.
        return Api.Ok(new { }, "密码修改成功");
    }

    // The code is the one texted to codePhone (the new number unless given).
    static Reply ChangeAccount(Member m, string phone, string code, string codePhone = null)
    {
        if (!IsPhone(phone)) return Api.Err(Codes.BadField, "手机号格式不正确");
        // A number already used by any member, including this one, is refused before the code is
        // checked.
        if (Store.MemberByPhone(phone) != null) return Api.Err(Codes.AccountExists, "该手机号已被使用");
        if (!Store.UseVerifyCode(codePhone ?? phone, code)) return Api.Err(Codes.BadVerifyCode, "验证码错误或已过期");
        // Account and MobileNumber change together, so Login, which looks members up by phone,
        // finds the member by the new number only.
        m.Account = m.MobileNumber = phone;
        return Api.Ok(null, "修改成功");
    }

    // One child per member: the first call creates it, later ones change it. A headPortrait file is kept
    // and served back at /files/uploads/.
    static Reply SetChildren(Req q) => With(q, m =>
    {
        // The nickname is trimmed first, so a name of only spaces counts as empty.
        string name = q["nickName"].Trim();
        if (name == "") return Api.Err(Codes.BadField, "昵称不能为空");
        // "2020-1-5", "2020-01-05" and "2020/1/5" are all accepted and stored as "2020-01-05". A
        // date after today is refused.
        if (!DateTime.TryParseExact(q["birthday"], new[] { "yyyy-M-d", "yyyy-MM-dd", "yyyy/M/d" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out var birthday) || birthday > DateTime.Today)
            return Api.Err(Codes.BadField, "生日格式不正确");
        if (q["sex"] != "0" && q["sex"] != "1") return Api.Err(Codes.BadField, "性别须为0或1");
        // The child is created only on the first save, with a default head portrait that later
        // saves keep unless a file is sent.
        m.Child ??= new Child { Id = Store.NewId(), HeadPortrait = "/files/images/head.png" };
        m.Child.NickName = name;
        m.Child.Birthday = birthday.ToString("yyyy-MM-dd");
        m.Child.Sex = q["sex"];
        // An empty or absent file leaves the current portrait unchanged.
        if (q.Files.TryGetValue("headPortrait", out var file) && file.Data.Length > 0)
        {
            string ext = Path.GetExtension(file.Name).ToLowerInvariant();
            // The child's Id and the current tick count make each upload's path new, a file
            // without an extension is named .png, and HeadPortrait becomes whatever Store.Keep
            // returns.
            m.Child.HeadPortrait = Store.Keep($"/files/uploads/head_{m.Child.Id}_{DateTime.Now.Ticks}{(ext == "" ? ".png" : ext)}", file);
        }
        return Api.Ok(new { }, "保存成功");
    });
}
