<!DOCTYPE html>
<!-- Stand-in for the vendor's sign-in portal: answers as a signed-in user. -->
<html>
<head><meta charset="utf-8"><title>会员中心</title></head>
<body>
<p>您已登录。</p>
<p><a href="/login.aspx">我的个人中心</a></p>
</body>
</html>
